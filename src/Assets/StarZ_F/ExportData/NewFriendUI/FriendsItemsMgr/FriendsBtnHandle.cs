/*
 * Toggles the friend window, using isOpen to choose the branch. Opening closes the role info
 * panel, plays the open tween and quits the unlock and upgrade panels; one second later it runs
 * UploadFrienddata. Closing plays the close tween and clears all three friend lists.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Friends button handle.
/// </summary>
public class FriendsBtnHandle : MonoBehaviour
{
    public static FriendsBtnHandle Instance;

    [SerializeField]
    private Transform friendUITran;
    [HideInInspector]
    public bool isOpen;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Closing at start leaves the window hidden and isOpen false, so the first click opens it.
        CloseFriendUI();
    }

    void OnClick()
    {
        if (isOpen == false)
        {
            openFriendUI();
            UnLock.Instance.QuitWithoutaAnim();
            UpgradeMgr.Instance.QuitWithOutAnim();
        }
        else
        {
            CloseFriendUI();
        }
    }

    private void openFriendUI()
    {
        if (RoleInfoUIControl.Instance.IsOpen)
        {
            RoleInfoUIControl.Instance.CloseRoleInfoUI();
        }

		FriendUIMgr.Instance.EnableFriendMgrUI();
        isOpen = true;

		// Started by name, so the one-second wait then UploadFrienddata runs on this component.
		StartCoroutine ("UploadData");
    }

	IEnumerator UploadData()
	{
		yield return new WaitForSeconds(1);
		UploadFrienddata();
	}

    public void UploadFrienddata()
    {
        // A request log is written only when HasInit isn't "1".
        if (PlayerDataMgr.Instance.HasInit == "1")
        {
        }
        else
        {
            PersonalLog.LogError("SendMyFriendDataRequest");
        }
    }
    public void CloseFriendUI()
    {
		FriendUIMgr.Instance.Quit();
        isOpen = false;
        StartCoroutine("delayDispalyZombies");
        if (MyFriendMgr.Instance)
        {
            MyFriendMgr.Instance.ClearItem();
        }
        if (AddFriendMgr.Instance)
        {
            AddFriendMgr.Instance.ClearItem();
        }
        if (AdfMgr.Instance)
        {
            AdfMgr.Instance.ClearItem();
        }
    }
    IEnumerator delayDispalyZombies()
    {
        // Waits frame by frame while Loading.Instance.LoadingSelf is set, then waits one more
        // second.
        while(Loading.Instance.LoadingSelf!=null)
        {
            yield return 1;
        }
        yield return new WaitForSeconds(1);
    }
}
