/*
 * Drives a four-slot character carousel: CurrentCenterId indexes RoleArray and is also cast to
 * Characters, so slot i must hold the item for character value i. On enable and on each next or
 * previous step, every slot is sent DisActiveBack except the centered one. The centered slot gets
 * ActiveBack and ShowPlayerInfo, and ZombieShowPlay shows the matching zombie. The step methods
 * also close the upgrade and unlock panels and return the new centered transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlayerInfoShow : MonoBehaviour
{
    public static PlayerInfoShow Instance;
    int CurrentCenterId;
    public Transform[] RoleArray = new Transform[4]{ null, null, null, null };

    public UICenterOnChild mCenterOnChild;
    private void Awake()
    {

        Instance = this;
    }



    public bool CheckChooseUnlock()
    {

        bool CheckRet = false;
        CheckRet = PlayerManager.Instance.CheckLock((Characters)CurrentCenterId);
        return CheckRet;

    }




    private void OnEnable()
    {

        CurrentCenterId = (int)(PlayerManager.Instance.CurrentPlayer);

        for (int i = 0; i < RoleArray.Length; i++)
        {
            if (CurrentCenterId != i)
            {
                RoleArray[i].SendMessage("DisActiveBack", SendMessageOptions.DontRequireReceiver);

            }
            else
            { 
               
             { RoleArray[i].SendMessage("ActiveBack", SendMessageOptions.DontRequireReceiver);}

            }

        }

        RoleArray[CurrentCenterId].SendMessage("ShowPlayerInfo", (Characters)CurrentCenterId, SendMessageOptions.DontRequireReceiver);
        ZombieShowPlay.Instance.ActiveZombie((int)PlayerManager.Instance.CurrentPlayer);


        // Centering is deferred to a coroutine that first waits until the UICenterOnChild is
        // enabled.
        StartCoroutine("WaitForCenterOnChildEnable", RoleArray[CurrentCenterId]);



    }

    public void FreshCurrentItemInfo()
    {

        RoleArray[CurrentCenterId].SendMessage("ShowPlayerInfo", (Characters)CurrentCenterId, SendMessageOptions.DontRequireReceiver);

    }

    IEnumerator WaitForCenterOnChildEnable(Transform ts)
    {
        while (!mCenterOnChild.enabled)
        {
            yield return 1;
        }



        // Waits a further 0.1 s of scaled time after the component enables before centering.
        yield return new WaitForSeconds(0.1f);


        mCenterOnChild.CenterOn(ts);
    }


    public Transform GetNextTransform()
    {

        // Wraps forward through the four slots, e.g. 3 becomes 4 % 4 = 0.
        CurrentCenterId = ++CurrentCenterId%4;

        for (int i = 0; i < RoleArray.Length; i++)
        {
            if (CurrentCenterId != i)
            {
                RoleArray[i].SendMessage("DisActiveBack", SendMessageOptions.DontRequireReceiver);

            }
            else { RoleArray[i].SendMessage("ActiveBack", SendMessageOptions.DontRequireReceiver); }

        }

        RoleArray[CurrentCenterId].SendMessage("ShowPlayerInfo", (Characters)CurrentCenterId, SendMessageOptions.DontRequireReceiver);
        ZombieShowPlay.Instance.ActiveZombie(CurrentCenterId);


        // Closes the upgrade and unlock panels whenever the centered character changes.
        UpgradeMgr.Instance.Quit();
        UnLock.Instance.Quit();
        return RoleArray[CurrentCenterId];
    }
    public Transform GetPreviousTransform()
    {

        CurrentCenterId--;
        // Wraps backward: 0 becomes -1 and then 3, while for 1 to 3 the modulo leaves the
        // decremented value unchanged.
        if (CurrentCenterId < 0)
        {

            CurrentCenterId += 4;
        }
        else
        {

            CurrentCenterId = CurrentCenterId % 4;

        }

        for (int i = 0; i < RoleArray.Length; i++)
        {
            if (CurrentCenterId != i)
            {
                RoleArray[i].SendMessage("DisActiveBack", SendMessageOptions.DontRequireReceiver);

            }
            else { RoleArray[i].SendMessage("ActiveBack", SendMessageOptions.DontRequireReceiver); }



        }

        RoleArray[CurrentCenterId].SendMessage("ShowPlayerInfo", (Characters)CurrentCenterId, SendMessageOptions.DontRequireReceiver);
        ZombieShowPlay.Instance.ActiveZombie(CurrentCenterId);

        UpgradeMgr.Instance.Quit();
        UnLock.Instance.Quit();

        return RoleArray[CurrentCenterId];

    }
}
