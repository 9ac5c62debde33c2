/*
 * Shows one incoming friend-request row filled from AdfItemData. When AddFriendMgr broadcasts an
 * ID matching this row, NetRequestSuccessMsg plays ItemAnim forward. HideItemSelf hides the row
 * and asks AddFriendMgr to reposition its grid so the gap closes.
 */
using UnityEngine;

public class FriendCheckItem : MonoBehaviour
{
    public UISprite mHeadImage;
    public UILabel mNickname;
    public UILabel mID;
    public UILabel mAchieveMent;
    public TweenPosition ItemAnim;
    private string _ItemId;

    public void InitItem(AdfItemData data)
    {
        mHeadImage.spriteName = data.HeadImageId.ToString();
        mNickname.text = data.NickName;
        mID.text = "(ID: " + data.ID + ")";
        _ItemId = data.ID;
        mAchieveMent.text = data.AchieveMent.ToString();
    }
    public void RefuseFriendReq()
    {
    }

    public void HideItemSelf()
    { 
        gameObject.SetActive(false);
        AddFriendMgr.Instance.UpdatScView();
    }

    public void AcceptFriendReq()
    {
    }

    public void NetRequestSuccessMsg(string DeterminlationId)
    {
        if(_ItemId==DeterminlationId)
        {
            ItemAnim.PlayForward();
        }
    }
}
