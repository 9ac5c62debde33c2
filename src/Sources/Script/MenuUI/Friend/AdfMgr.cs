/*
 * Builds the recommended-friends list from a JSON reply. Every entry except the player's own is
 * keyed by score in a SortedDictionary, so rows are cloned from mAdfItemObj in ascending score
 * order. Spawned rows go into tempItem so ClearItem can destroy them before the next load.
 * CheckChildBtnHandler broadcasts a confirmed ID down to the rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdfMgr : MonoBehaviour
{
    public GameObject mAdfItemObj;

    public static AdfMgr Instance;

    private Queue<GameObject> tempItem = new Queue<GameObject>();
    void Start()
    {
        Instance = this;
    }

    void OnEnable()
    {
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

    public void LoadAdfData(Dictionary<string,object> jsondata)
    {
        int count = int.Parse(jsondata["count"].ToString());
        // A count of 0 only shows a notice; the userlist loop still runs, and an empty list just
        // spawns nothing.
        if(count==0)
        {
            NtfMgr.Instance.ShowNtf("抱歉！暂时没有好友推荐！", NtfSize.mid, 1, NtfLabelColorType.Yellow);
        }
        List<object> tempData = jsondata["userlist"] as List<object>;
        SortedDictionary<int, AdfItemData> ResultData = new SortedDictionary<int,AdfItemData>();
        ResultData.Clear();
        int v = 1;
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
                // The collision offset v is shared across the whole load and only grows. Scores
                // 50, 50, 50 land on keys 50, 51 and 52, leaving v at 3. A later pair of 70s then
                // gives 70 and 73, not 71.
                if(ResultData.ContainsKey(itemdata.AchieveMent))
                {
                    while (ResultData.ContainsKey(itemdata.AchieveMent + v))
                    {
                        v++;
                    }
                    ResultData.Add(itemdata.AchieveMent+v,itemdata);
                    v++;
                }
                else
                {
                    ResultData.Add(itemdata.AchieveMent, itemdata); 
                }
            }
            Debug.LogError("UId = " + uId);
        }

        int item = 0;
        foreach (KeyValuePair<int, AdfItemData> kvp in ResultData)
        {
            item++;
            Debug.LogError("Item = " + item);
            GameObject t = Instantiate(mAdfItemObj) as GameObject;
            t.transform.parent = mAdfItemObj.transform.parent;
            t.transform.localScale = new Vector3(1, 1, 1);
            t.SetActive(true);
            t.GetComponent<AdfItem>().InitItem(kvp.Value);
            tempItem.Enqueue(t); 
        }
        mAdfItemObj.transform.parent.gameObject.GetComponent<UIGrid>().repositionNow = true;
    }

    public void CheckChildBtnHandler(string ID)
    {
        // This BroadcastMessage uses the default RequireReceiver option, so Unity logs an error
        // when no object in the hierarchy has NetRequestSuccessMsg.
        gameObject.BroadcastMessage("NetRequestSuccessMsg", ID);
    }
}
