/*
 * Builds the friend leaderboard from a parsed server reply: each user entry becomes a
 * FriendItemData, the player's own entry goes to RankMgr as MySelfData, and the other entries are
 * cloned from a template row in ascending rank order. Clones are queued so ClearItem can destroy
 * them before the next load. The static Instance is set only in Start, so callers must wait until
 * then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendRanMgr : MonoBehaviour
{
    public GameObject mFriendRankItemObj;

    public static FriendRanMgr Instance;
    public GameObject mInavailableObj;

    /// <summary>
    /// Holds every row cloned by LoadFriendRankData; it is emptied only by ClearItem.
    /// </summary>
    private Queue<GameObject> tempItem = new Queue<GameObject>();
    void Start()
    {
        Instance = this;
    }
    public void ClearItem()
    {
        if(tempItem.Count>0)
        {
            foreach(GameObject t in tempItem)
            {
                Destroy(t);
            }
        }
        tempItem.Clear();
    }

    public void LoadFriendRankData(Dictionary<string,object> jsondata)
    {
        PersonalLog.LogError("LoadFriendData");
        int count = int.Parse(jsondata["count"].ToString());
        List<object> tempData = jsondata["userlist"] as List<object>;

        // Keyed by friend rank so iteration yields rows in ascending rank; two friends sharing a
        // rank would make Add throw.
        SortedDictionary<int, FriendItemData> ResultData = new SortedDictionary<int, FriendItemData>();
        ResultData.Clear();
        foreach(object p in tempData)
        {
            Dictionary<string, object> dic = p as Dictionary<string, object>;
            string uId = dic["userid"].ToString();
            FriendItemData itemdata;
            itemdata = new FriendItemData();
            itemdata.HeadImageId = int.Parse(dic["icon"].ToString());
            itemdata.NickName =  dic["name"].ToString();
            itemdata.ID = uId;
            itemdata.Rank = int.Parse(dic["fr_position"].ToString());
            itemdata.AchieveMent = int.Parse(dic["score"].ToString());

            // The player's own entry is not listed as a row; its world and friend ranks go to
            // RankMgr instead.
            if (uId == PlayerDataMgr.Instance.UserId)
            {
                MySelfData mydata;
                mydata = new MySelfData();
                mydata.WordRank = int.Parse(dic["gr_position"].ToString());
                mydata.FriendRank = int.Parse(dic["fr_position"].ToString());
                mydata.HeadImageId = itemdata.HeadImageId;
                mydata.ID = itemdata.ID;
                mydata.NickName = itemdata.NickName;
                mydata.AchieveMent = itemdata.AchieveMent;
                mydata.HasData = true;
                RankMgr.Instance.InitMySlefData(mydata);
            }
            else
            {
                 ResultData.Add(itemdata.Rank, itemdata);
            }
            Debug.LogError("UId = " + uId);
        }

        int item = 0;
        foreach (KeyValuePair<int, FriendItemData> kvp in ResultData)
        {
            item++;
            GameObject t = Instantiate(mFriendRankItemObj) as GameObject;
            // Parenting the clone beside the template puts it under the UIGrid that is
            // repositioned at the end.
            t.transform.parent = mFriendRankItemObj.transform.parent;
            t.transform.localScale = new Vector3(1, 1, 1);
            t.SetActive(true);
            t.GetComponent<MyFriendItem>().InitItem(kvp.Value);
            tempItem.Enqueue(t);
        }
   
        // Counts only other users, so a list holding just the player still shows the empty notice.
        if (ResultData.Count == 0)
        {
            RankMgr.Instance.InfoNtf("你还没有好友哦！赶快添加吧！");
        }
        else
        {
            RankMgr.Instance.HideNtf();
        }
        mFriendRankItemObj.transform.parent.gameObject.GetComponent<UIGrid>().repositionNow = true;
    }

    //////////////////////////////////////////
    /////// Delete Friend Handler////////////
    /////////////////////////////////////////
    
    public void ShowDeleteFriend()
    {
        // Hands control to the DeletFriend singleton.
        DeletFriend.Instance.EnableDeleteFriendUI();
        Debug.LogError("XXXXOOOOOO");
    }

}
