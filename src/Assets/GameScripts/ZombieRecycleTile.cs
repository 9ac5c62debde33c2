/*
 * Shows either the human or the police child of a recycled tile: type 1 shows the human object,
 * type 2 shows the police object, and any other type changes neither.
 */
using UnityEngine;

public class ZombieRecycleTile : MonoBehaviour {

    public GameObject mHunmanObj;

    public GameObject mPoliceObj;

    public void InitRecycleZombie(int Type)
    {
        Debug.LogError("Type = " + Type);
        switch (Type)
        {
            case 1:
                mHunmanObj.SetActive(true);
                mPoliceObj.SetActive(false);
                break;

            case 2:
                mHunmanObj.SetActive(false);
                mPoliceObj.SetActive(true);
                break;
           
        }
    }
}
