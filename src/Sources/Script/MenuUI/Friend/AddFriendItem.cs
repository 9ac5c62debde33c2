/*
 * Fills one search-result row from an AdfItemData and shows either the add button or the
 * already-friend marker. AddFriendMgr.CheckChildBtnHandler broadcasts to NetRequestSuccessMsg,
 * which switches only the row whose stored ID matches.
 */
using UnityEngine;

public class AddFriendItem : MonoBehaviour
{
    public UISprite mHeadImage;
    public UILabel mNickname;
    public UILabel mID;
    public UILabel mAchieveMent;
    public GameObject AddFriendbt;
    public GameObject isFriendObj;
    /// <summary>
    /// Stored by InitItem and compared against each broadcast ID.
    /// </summary>
    private string _ItemId;

    public void InitItem(AdfItemData data,bool isFriend=false)
    {
        mHeadImage.spriteName = data.HeadImageId.ToString();
        mNickname.text = data.NickName;
        mID.text = "(ID: " + data.ID + ")";
        _ItemId = data.ID;
        mAchieveMent.text = data.AchieveMent.ToString();
        if(isFriend)
        {
            AddFriendbt.SetActive(false);
            isFriendObj.SetActive(true);
        }
        else
        {
            AddFriendbt.SetActive(true);
            isFriendObj.SetActive(false);
        }
    }
    public void AddFriend()
    {
        
    }

    public void NetRequestSuccessMsg(string Id)
    {
        if(Id==_ItemId)
        {
            AddFriendbt.gameObject.SetActive(false);
            isFriendObj.SetActive(true);
        }
    }
}
