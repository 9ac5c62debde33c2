/*
 * Drives the add-friend panel. A search sends the typed ID to NetWorkMgr, and SearchHandler takes
 * the JSON reply and fills one result row or shows the no-result row. LoadFriendCheckData builds
 * the incoming-request list, ordered by score and padded with placeholder rows. Every spawned row
 * is kept in tempItem so ClearItem can destroy it before the next load. _SearchedId carries the
 * typed ID from the search to the reply handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddFriendMgr : MonoBehaviour
{
    public GameObject mSearchRetItem;
    public GameObject mSearchNoRetItem;
    public UILabel Inputlable;

    public static AddFriendMgr Instance;

    public GameObject mFriendCheckItem;
    public GameObject mNocheckItem;
    public UIGrid mGrid;
    /// <summary>
    /// Holds every row spawned by LoadFriendCheckData. ClearItem destroys them, so call it before
    /// loading again or rows pile up.
    /// </summary>
    private Queue<GameObject> tempItem = new Queue<GameObject>();
    private string _SearchedId;
    private AdfItemData mSearchData=new AdfItemData();
    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Each time the panel opens it shows the no-result row until a search reply arrives.
    /// </summary>
    void OnEnable()
    {
        mSearchRetItem.SetActive(false);
        mSearchNoRetItem.SetActive(true);
    }
    public void ClearItem()
    {
        if (tempItem.Count > 0)
        {
            foreach (GameObject t in tempItem)
            {
                Destroy(t);
            }
        }
        tempItem.Clear();
    }
    public void UpdatScView()
    {
        mGrid.Reposition();
    }
    public void SearchFriendBtnMsg()
    {
        PlayerPrefs.SetString("ApiKey", "YOUR_API_KEY");
        string mGetId = Inputlable.text.ToString();
        // Kept so SearchHandler can label the result with the ID the user typed.
        _SearchedId = mGetId;
        NetWorkMgr.Instance.GetUserInfo(mGetId,false);
  
       
    }
    /// <summary>
    /// Ret false means no user was found. On success, a friendstatus other than "0" marks the user
    /// as already a friend, which hides the row's add button. icon and score must parse as ints, or
    /// int.Parse throws. mSearchData is one reused object, so every search passes the same instance
    /// to the row.
    /// </summary>
    public void SearchHandler(Dictionary<string,object> Jsondata,bool Ret=true)
    {
        if(Ret)
        {
            bool AddRet = (Jsondata["friendstatus"].ToString()=="0")? false : true;
            mSearchData.ID =_SearchedId;
            mSearchData.NickName = Jsondata["username"].ToString();
            mSearchData.HeadImageId = int.Parse(Jsondata["icon"].ToString());
            mSearchData.AchieveMent = int.Parse(Jsondata["score"].ToString());
            mSearchRetItem.SetActive(true);
            mSearchNoRetItem.SetActive(false);
            mSearchRetItem.GetComponent<AddFriendItem>().InitItem(mSearchData,AddRet);
            
        }
        else
        {
            mSearchRetItem.SetActive(false);
            mSearchNoRetItem.SetActive(true);
            PersonalLog.LogError("Search Friend||No Search Result!");
        }
    }


    /// <summary>
    /// Sends NetRequestSuccessMsg to this object and all its children, so each row checks the ID
    /// itself. DontRequireReceiver stops Unity from logging an error when no child has the method.
    /// </summary>
    public void CheckChildBtnHandler(string ID)
    {
        gameObject.BroadcastMessage("NetRequestSuccessMsg", ID,SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Scores are the keys, so the SortedDictionary yields rows in ascending score order, and the
    /// player's own entry is left out. A repeated score moves to the first free key from score + s,
    /// and s grows after each collision. Example: scores 50, 50, 50 give keys 50, 51 (s becomes 2)
    /// and 52 (s becomes 3).
    /// </summary>
    public void LoadFriendCheckData(Dictionary<string,object> jsondata)
    {
        int count = int.Parse(jsondata["count"].ToString());
        List<object> tempData = jsondata["userlist"] as List<object>;

        SortedDictionary<int, AdfItemData> ResultData = new SortedDictionary<int, AdfItemData>();
        ResultData.Clear();
        int s = 1;
        foreach (object p in tempData)
        {
            Dictionary<string, object> dic = p as Dictionary<string, object>;
            string uId = dic["userid"].ToString();
            AdfItemData itemdata;
            itemdata = new AdfItemData();
            itemdata.HeadImageId = int.Parse(dic["icon"].ToString());
            itemdata.NickName = dic["name"].ToString();
            itemdata.ID = uId;
            itemdata.AchieveMent = int.Parse(dic["score"].ToString());

            if (uId == PlayerDataMgr.Instance.UserId)
            {

            }
            else
            {
                if (ResultData.ContainsKey(itemdata.AchieveMent))
                {
                    int key = itemdata.AchieveMent + s;
                    while (ResultData.ContainsKey(key))
                    {
                        key++;
                    }
                    ResultData.Add(key, itemdata);
                    s++;
                }
                else
                {
                    ResultData.Add(itemdata.AchieveMent, itemdata);
                } 
            }
            Debug.LogError("UId = " + uId);
        }

        int iceckey = 9999;
        int totalCheCilk = 0;
        foreach (KeyValuePair<int, AdfItemData> kvp in ResultData)
        {
            totalCheCilk++;
            GameObject t = Instantiate(mFriendCheckItem) as GameObject;
            // Each clone sits under the template's parent at the template's local position; the
            // UIGrid on that parent spreads them out once repositionNow is set below.
            t.transform.parent = mFriendCheckItem.transform.parent;
             Vector3 newPos = mFriendCheckItem.transform.localPosition;
             t.transform.localScale = new Vector3(1, 1, 1);
             t.transform.localPosition = newPos;

            iceckey--;
            t.GetComponent<FriendCheckItem>().InitItem(kvp.Value);
            t.SetActive(true);
            tempItem.Enqueue(t);
        }
        // Adds placeholder rows from totalCheCilk up to 4 inclusive, filling the list to five
        // rows. Two requests add three placeholders, four requests add one, and five or more add
        // none.
        if (totalCheCilk <= 4 )
        {
            for (int i = totalCheCilk; i <= 4; i++)
            {
                GameObject t = Instantiate(mNocheckItem) as GameObject;
                t.transform.parent = mNocheckItem.transform.parent;

                Vector3 newPos = mNocheckItem.transform.localPosition;
                t.transform.localScale = new Vector3(1, 1, 1);
                t.transform.localPosition = newPos;
                iceckey--;
                t.SetActive(true);
                tempItem.Enqueue(t);
            }
        }

        // Asks the parent UIGrid to lay out its children again on its next update, since every
        // clone started at the template's position.
        mFriendCheckItem.transform.parent.gameObject.GetComponent<UIGrid>().repositionNow = true;
    }

   
}
