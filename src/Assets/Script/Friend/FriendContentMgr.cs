/*
 * Switches between the friend list and the add-friend panel by hiding both, showing one and asking
 * the server for that panel's data. Two flags block a click on the panel already shown, so its
 * data is not fetched again. Enabling the object always reopens and refetches the friend list.
 */
using UnityEngine;

public class FriendContentMgr : MonoBehaviour {

		[SerializeField]
		GameObject friendListObj;
		[SerializeField]
		GameObject addFriendObj;

		[SerializeField]
		UIInput inputFriendId;
		bool isAllowClickFriendList=true;
		bool isAllowClickAddFriendList=true;
		public enum FriendUIType
		{
				FriendList,
				AddFriendList
		}

		/// <summary>
		/// Setting the flag first keeps ShowFriendList from being blocked by a state left from the
		/// last time the panel was open.
		/// </summary>
		void OnEnable()
		{
				isAllowClickFriendList=true;
				ShowFriendList();
		}
		public void ShowFriendList()
		{
				if(isAllowClickFriendList)
				{
						openScrollView(FriendUIType.FriendList);
				}
		}

		public void ShowAddFriend()
		{
				if(isAllowClickAddFriendList)
				{
						openScrollView(FriendUIType.AddFriendList);
				}
		}

		/// <summary>
		/// 打开相应的好友面板.
		/// </summary>
		void openScrollView (FriendUIType type)
		{
		
				//reset
				isAllowClickFriendList = true;
				isAllowClickAddFriendList = true;
		
				friendListObj.SetActive (false);
				addFriendObj.SetActive (false);
		
				switch (type) {
				case FriendUIType.FriendList:
						isAllowClickFriendList = false;
						friendListObj.SetActive (true);
						NetWorkMgr.Instance.GetFriendList ();
						break;
				case FriendUIType.AddFriendList:
						isAllowClickAddFriendList = false;
						addFriendObj.SetActive (true);
						NetWorkMgr.Instance.GetRequestFriendsList ();
						NetWorkMgr.Instance.GetRecommendFriendsList ();
						
						break;
				}
		}

		public void FindFriend()
		{
				if(!string.IsNullOrEmpty(inputFriendId.value))
				NetWorkMgr.Instance.GetUserInfo(inputFriendId.value,false);
		}
}
