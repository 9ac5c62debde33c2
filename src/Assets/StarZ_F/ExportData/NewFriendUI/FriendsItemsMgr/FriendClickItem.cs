using UnityEngine;

/// <summary>
/// Tab button for the friend window. A click clears the target tab's list, highlights the matching
/// tab through FriendUIItemMgr and shows the matching panel through FriendUIMgr.
/// </summary>
public class FriendItemClick : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so with several tab buttons the last one awoken is kept. ItemClickHandle acts
	/// only on its argument, so any instance gives the same result.
	/// </summary>
	public static FriendItemClick Instance;
	[SerializeField]
	private FriendItemType itemType;

	void Awake ()
	{
		Instance = this;	
	}

	void Start ()
	{
	
	}
    
	void OnClick ()
	{
		ItemClickHandle (itemType);
	}
    public void ItemClickHandle(FriendItemType type)
    {
        switch (type)
        {
            case FriendItemType.MyFriend:
                // Each list manager is cleared only when its instance exists, then the highlight
                // and the panel switch follow.
                if (MyFriendMgr.Instance)
                {
                    MyFriendMgr.Instance.ClearItem();
                }
                FriendUIItemMgr.Instance.MyFriendBtnChecked();
                FriendUIMgr.Instance.ShowMyFriendUI();
                break;
            case FriendItemType.ADF:
                if (AdfMgr.Instance)
                {
                    AdfMgr.Instance.ClearItem();
                }
                FriendUIItemMgr.Instance.ADFBtnChecked();
                FriendUIMgr.Instance.ShowADFUI();
                break;
            case FriendItemType.AddFriend:
                if (AddFriendMgr.Instance)
                {
                    AddFriendMgr.Instance.ClearItem();
                }
                FriendUIItemMgr.Instance.AddFriendBtnCheck();
                FriendUIMgr.Instance.ShowAddFriendUI();
                break;
        }
    }
}
