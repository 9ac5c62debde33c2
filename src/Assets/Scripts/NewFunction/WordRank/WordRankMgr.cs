/*
 * Reads world ranking data from a parsed server reply into FriendItemData entries, keyed by global
 * rank, leaving out the player's own entry. It also relays button results to child rows, and opens
 * the delete-friend UI. Cloned rows are tracked in a queue that ClearItem destroys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WordRankMgr : MonoBehaviour
{
	public GameObject mWordRankItemObj;

	public static WordRankMgr Instance;

	public GameObject mInavailableObj;

	private Queue<GameObject> tempItem = new Queue<GameObject>();

	private void Start()
	{
		Instance = this;
	}

	public void ClearItem()
	{
		if (tempItem.Count > 0)
		{
			foreach (GameObject item in tempItem)
			{
				Object.Destroy(item);
			}
		}
		tempItem.Clear();
	}

	public void LoadWordRankData(Dictionary<string, object> jsondata)
	{
		int userCount = int.Parse(jsondata["count"].ToString());
		List<object> list = jsondata["userlist"] as List<object>;
		SortedDictionary<int, FriendItemData> sortedDictionary = new SortedDictionary<int, FriendItemData>();
		sortedDictionary.Clear();
		foreach (object item in list)
		{
			Dictionary<string, object> dictionary = item as Dictionary<string, object>;
			string text = dictionary["userid"].ToString();
			FriendItemData friendItemData = new FriendItemData();
			friendItemData.HeadImageId = int.Parse(dictionary["icon"].ToString());
			friendItemData.NickName = dictionary["name"].ToString();
			friendItemData.ID = text;
			friendItemData.Rank = int.Parse(dictionary["gr_position"].ToString());
			friendItemData.AchieveMent = int.Parse(dictionary["score"].ToString());
			int friendStatus = int.Parse(dictionary["friendstatus"].ToString());
			// Any non-zero friendstatus counts as a friend request already sent.
			if (friendStatus == 0)
			{
				friendItemData.HasSendRequest = false;
			}
			else
			{
				friendItemData.HasSendRequest = true;
			}
			if (!(text == PlayerDataMgr.Instance.UserId))
			{
				// SortedDictionary.Add throws ArgumentException if two users share a gr_position.
				// Unlike the friend list, duplicate ranks are not shifted here.
				sortedDictionary.Add(friendItemData.Rank, friendItemData);
			}
		}
		mWordRankItemObj.transform.parent.gameObject.GetComponent<UIGrid>().repositionNow = true;
	}

	public void ShowDeleteFriend()
	{
		DeletFriend.Instance.EnableDeleteFriendUI();
		Debug.LogError("XXXXOOOOOO");
	}

	public void CheckChildBtnHandler(string ID)
	{
		// BroadcastMessage calls NetRequestSuccessMsg on every component of this object and its
		// descendants, so each row can check whether the ID is its own.
		base.gameObject.BroadcastMessage("NetRequestSuccessMsg", ID);
	}
}
