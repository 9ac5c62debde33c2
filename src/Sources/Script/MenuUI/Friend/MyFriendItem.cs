/*
 * Displays one friend in the friend ranking and keeps that friend's four hero levels. InitItem
 * picks the visible gift button from RAndSend: 0 shows mZengsongBtn, 1 shows mLingquBtn, and other
 * values leave both as they were. ShowDeleteFriend packs the stored levels into DeletFriendData,
 * opens the DeletFriend panel and fills it with this friend's ID and heroes.
 */
using UnityEngine;

public class MyFriendItem : MonoBehaviour
{
    public UILabel mRank;
    public UISprite mHeadImage;
    public UILabel mNickname;
    public UILabel mID;
    public UILabel mAchieveMent;
    public GameObject mZengsongBtn;
    public GameObject mLingquBtn;
    private string  ItemID;
    private int Hero1Level;
    private int Hero2Level;
    private int Hero3Level;
    private int Hero4Level;
   

    public void InitItem(FriendItemData data)
    {
        mRank.text = data.Rank.ToString();
        mHeadImage.spriteName = data.HeadImageId.ToString();
        mNickname.text = data.NickName;
        mID.text = "(ID: " + data.ID + ")";
        ItemID = data.ID;
        mAchieveMent.text = data.AchieveMent.ToString();
        Hero1Level = data.Hero1Level;
        Hero2Level = data.Hero2Level;
        Hero3Level = data.Hero3Level;
        Hero4Level = data.Hero4Level;

        // Rows without both buttons assigned stop here, after the labels and hero levels are
        // already set.
        if (mZengsongBtn == null || mLingquBtn == null)
            return;
        switch(data.RAndSend)
        {
             case 0:
                mZengsongBtn.SetActive(true);
                mLingquBtn.SetActive(false);
                break;
              case 1:
                mZengsongBtn.SetActive(false);
                mLingquBtn.SetActive(true);
                break;
        }
    }


     public void RecvHPBtnMsg()
     {
         // Both button handlers stop once MyFriendMgr's reSendHPcount is above 10, so at 11 or
         // more; at exactly 10 they still go on to ShowNetWait.
         if (MyFriendMgr.Instance.reSendHPcount > 10)
         {
             PersonalLog.LogError("SendHPBtnMsg||send Reach to Max Limted");
             return;
         }
         ShowNetWait();
     }
    public void SendHPBtnMsg()
    {
        if (MyFriendMgr.Instance.reSendHPcount > 10)
        {
            PersonalLog.LogError("SendHPBtnMsg||send Reach to Max Limted");
            return;
        }
        ShowNetWait();
    }

    public void ShowNetWait()
    {
        
    }


    /////////////////////////////////////////////
    ////////////////Delete Friend////////////////
    /////////////////////////////////////////////
    public void ShowDeleteFriend()
    {
        DeletFriendData _friendData;
        _friendData = new DeletFriendData();
        // Levels are held as ints and turned into strings here because DeletFriendData stores them
        // as strings, which InitDeleteFriendInfo parses back.
        _friendData.Hero1Level = Hero1Level.ToString();
        _friendData.Hero2Level = Hero2Level.ToString();
        _friendData.Hero3Level = Hero3Level.ToString();
        _friendData.Hero4Level = Hero4Level.ToString();

        // The panel is shown before it is filled; InitDeleteFriendInfo then destroys the previous
        // slots and spawns new ones for these levels.
        DeletFriend.Instance.EnableDeleteFriendUI();
        DeletFriend.Instance.InitDeleteFriendInfo(ItemID, _friendData);
        Debug.LogError("XXXXOOOOOO");
    }
    
}
