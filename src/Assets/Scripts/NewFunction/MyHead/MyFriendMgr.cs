/*
 * Builds the friend list from a parsed server reply. The reply gives the counts of heart sends and
 * receives, and one entry per user. The player's own entry goes to MySelfInfo. The other entries
 * are sorted by rank and cloned from a template row into the parent UIGrid. The list is padded
 * with placeholder rows when it is short. Every clone is tracked in a queue, so ClearItem can
 * destroy it before the next load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyFriendMgr : MonoBehaviour
{
	public GameObject mFriendItemObj;

	public static MyFriendMgr Instance;

	public GameObject mInavailableObj;

	public MyFriendItem MySelfInfo;

	public UILabel mCntCanSendLabel;

	public UILabel mCntCanRecvLabel;

	/// <summary>
	/// Holds every clone made by LoadFriendData, both friend rows and placeholders, until ClearItem
	/// destroys them.
	/// </summary>
	private Queue<GameObject> tempItem = new Queue<GameObject>();

	public int reSendHPcount = 10;

	public int reGetHPcount = 10;

	private void Start()
	{
		Instance = this;
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// LoadFriendData only adds rows. Call this first, or rows from the earlier load stay in the
	/// grid.
	/// </summary>
	public void ClearItem()
	{
		if (tempItem.Count > 0)
		{
			foreach (GameObject item in tempItem)
			{
				UnityEngine.Object.Destroy(item);
			}
		}
		tempItem.Clear();
	}

	public void LoadmyselfData(Dictionary<string, object> jsondata)
	{
	}

	/// <summary>
	/// A missing key throws KeyNotFoundException and a non-numeric value makes int.Parse throw
	/// FormatException, so a partial reply aborts the whole load.
	/// </summary>
	public void LoadFriendData(Dictionary<string, object> jsondata)
	{
		Debug.LogError("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
		reSendHPcount = int.Parse(jsondata["resendHPcount"].ToString());
		reGetHPcount = int.Parse(jsondata["regetHPcount"].ToString());
		mCntCanSendLabel.text = reSendHPcount.ToString();
		mCntCanRecvLabel.text = reGetHPcount.ToString();
		int userCount = int.Parse(jsondata["count"].ToString());
		PersonalLog.LogError("ReGCnt =" + reGetHPcount + "||reGetHPcount=" + reGetHPcount);
		List<object> list = jsondata["userlist"] as List<object>;
		SortedDictionary<int, FriendItemData> sortedDictionary = new SortedDictionary<int, FriendItemData>();
		int rankOffset = 1;
		foreach (object item in list)
		{
			Dictionary<string, object> dictionary = item as Dictionary<string, object>;
			string text = dictionary["userid"].ToString();
			FriendItemData friendItemData = new FriendItemData();
			friendItemData.Rank = int.Parse(dictionary["fr_position"].ToString());
			friendItemData.HeadImageId = int.Parse(dictionary["icon"].ToString());
			friendItemData.NickName = dictionary["name"].ToString();
			friendItemData.ID = text;
			friendItemData.Hero1Level = int.Parse(dictionary["hero1"].ToString());
			friendItemData.Hero2Level = int.Parse(dictionary["hero2"].ToString());
			friendItemData.Hero3Level = int.Parse(dictionary["hero3"].ToString());
			friendItemData.Hero4Level = int.Parse(dictionary["hero4"].ToString());
			friendItemData.AchieveMent = int.Parse(dictionary["score"].ToString());
			friendItemData.RAndSend = int.Parse(dictionary["isSendHP"].ToString());
			if (text == PlayerDataMgr.Instance.UserId)
			{
				MySelfInfo.InitItem(friendItemData);
			}
			else if (sortedDictionary.ContainsKey(friendItemData.Rank))
			{
				while (sortedDictionary.ContainsKey(friendItemData.Rank + rankOffset))
				{
					rankOffset++;
				}
				sortedDictionary.Add(friendItemData.Rank + rankOffset, friendItemData);
				rankOffset++;
			}
			else
			{
				sortedDictionary.Add(friendItemData.Rank, friendItemData);
			}
			Debug.LogError("UId = " + text);
		}
		int itemCount = 0;
		// SortedDictionary iterates in ascending key order, so rows are made from the best rank
		// down.
		foreach (KeyValuePair<int, FriendItemData> rankedItem in sortedDictionary)
		{
			itemCount++;
			GameObject itemObj = UnityEngine.Object.Instantiate(mFriendItemObj) as GameObject;
			// Parenting clones under the template's parent puts them in the same UIGrid, which
			// lays them out when repositionNow is set.
			itemObj.transform.parent = mFriendItemObj.transform.parent;
			itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.SetActive(true);
			itemObj.GetComponent<MyFriendItem>().InitItem(rankedItem.Value);
			tempItem.Enqueue(itemObj);
		}
		// With fewer than 6 friends, the list is filled with placeholders up to index 6, giving 7
		// rows. Example: 2 friends get 5 placeholders. With exactly 6 friends, none are added.
		if (itemCount < 6)
		{
			for (int i = itemCount; i < 7; i++)
			{
				GameObject emptyObj = UnityEngine.Object.Instantiate(mInavailableObj) as GameObject;
				emptyObj.transform.parent = mInavailableObj.transform.parent;
				emptyObj.transform.localScale = new Vector3(1f, 1f, 1f);
				emptyObj.transform.localPosition = Vector3.zero;
				emptyObj.SetActive(true);
				tempItem.Enqueue(emptyObj);
			}
		}
		mFriendItemObj.transform.parent.gameObject.GetComponent<UIGrid>().repositionNow = true;
	}
}
