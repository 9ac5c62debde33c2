/*
 * Fills one recommended-user row from AdfItemData. When AdfMgr broadcasts an ID that matches this
 * row, it hides AddBtn and shows HasaddBtn.
 */
using UnityEngine;

public class AdfItem : MonoBehaviour
{
    public UISprite mHeadImage;
    public UILabel mNickname;
    public UILabel mID;
    public UILabel mAchieveMent;
    public GameObject AddBtn;
    public GameObject HasaddBtn;
    /// <summary>
    /// Set by InitItem; NetRequestSuccessMsg acts only when the broadcast ID equals it.
    /// </summary>
    private string _ItemId;

    public void InitItem(AdfItemData data)
    {
        mHeadImage.spriteName = data.HeadImageId.ToString();
        mNickname.text = data.NickName;
        mID.text = "(ID: " + data.ID + ")";
        mAchieveMent.text = data.AchieveMent.ToString();
        _ItemId = data.ID;
    }
    public void AddFriend()
    {
        
    }

    public void NetRequestSuccessMsg(string Id)
    {
        if (Id == _ItemId)
        {
            AddBtn.gameObject.SetActive(false);
            HasaddBtn.SetActive(true);
        }
    }
}
