using UnityEngine;

public class StartRoadInFo : MonoBehaviour
{
    /// <summary>
    /// Only holds these two transforms for other code to read; there is no logic here.
    /// </summary>
    public Transform PlayerStartP;
    public Transform CamStartP;
	// Use this for initialization
	void Start () 
    {
	   
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
