/*
 * Shows route progress over three segments, each with an active object and an inactive object. For
 * Id 0 to 2, each segment shows exactly one of its two objects: segments below Id use the active
 * one, the rest the inactive one. Id 3 turns on all three active objects and also leaves the third
 * inactive object on. Any other Id changes nothing, and both arrays need three assigned objects.
 */
using UnityEngine;

public class MapRoutMgr : MonoBehaviour {
    
    public static MapRoutMgr Instance;
    public GameObject[] ActiveRoute = new GameObject[3];
    public GameObject[] DisActiveRoute = new GameObject[3];
    void Awake()
    {
        Instance = this;
    }
	void Start () {
	}
    /// <summary>
    /// For example, Id 2 turns on ActiveRoute 0 and 1 and turns off ActiveRoute 2. It turns off
    /// DisActiveRoute 0 and 1 and turns on DisActiveRoute 2.
    /// </summary>
    public void EnableRoute(int Id)
    {
        switch (Id)
        {
            case 0: {
                ActiveRoute[0].SetActive(false);
                ActiveRoute[1].SetActive(false);
                ActiveRoute[2].SetActive(false);

                DisActiveRoute[0].SetActive(true);
                DisActiveRoute[1].SetActive(true);
                DisActiveRoute[2].SetActive(true);
                break;
            }
            case 1: {
                ActiveRoute[0].SetActive(true);
                ActiveRoute[1].SetActive(false);
                ActiveRoute[2].SetActive(false);

                DisActiveRoute[0].SetActive(false);
                DisActiveRoute[1].SetActive(true);
                DisActiveRoute[2].SetActive(true);
                break;
            }
            case 2: {
                ActiveRoute[0].SetActive(true);
                ActiveRoute[1].SetActive(true);
                ActiveRoute[2].SetActive(false);

                DisActiveRoute[0].SetActive(false);
                DisActiveRoute[1].SetActive(false);
                DisActiveRoute[2].SetActive(true);
                break;
            }
            case 3: {
                ActiveRoute[0].SetActive(true);
                ActiveRoute[1].SetActive(true);
                ActiveRoute[2].SetActive(true);

                DisActiveRoute[0].SetActive(false);
                DisActiveRoute[1].SetActive(false);
                DisActiveRoute[2].SetActive(true);
                break;
            }
        }
    }
}
