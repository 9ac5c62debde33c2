/*
 * Turns server JSON for four friend lists into rows under their grids: the friend list, a single
 * search result, friends waiting for revive help, and system recommendations. Each loader destroys
 * the rows it built on its previous call, parses the entries into FriendDataItem objects and
 * instantiates the matching prefab per entry. It then hands each row its data and asks the UIGrid
 * to reposition. When isWrite is true, three loaders serialize the JSON back to text and pass it
 * to a named DataWrite coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KyleMiniJSON;

public class FriendDataMgr : MonoBehaviour
{
		public static FriendDataMgr Instance;
		[SerializeField]
		GameObject friendListGridObj;
		[SerializeField]
		GameObject findFriendGridObj;
		[SerializeField]		
		GameObject reviveFriendGridObj;
		[SerializeField]
		GameObject systemRecommondGridObj;

		[SerializeField]
		GameObject friendItem;
		[SerializeField]
		GameObject findFriendItem;
		[SerializeField]
		GameObject systemRecommendItem;
		[SerializeField]
		GameObject waitReviveItem;

		[SerializeField]
		UILabel noFriendHintLab;
		[SerializeField]
		UILabel friendCountLab;
		[SerializeField]
		UILabel waitReviveCountLab;
		[SerializeField]
		UILabel waitReviveHintLab;
		[SerializeField]
		UILabel systemRecommendHintLab;

		//返回好友小面板
		public GameObject FriendNewHintObj;
	    
		//暂存生成的游戏物体
		Queue<GameObject> tempFriendListStorage = new Queue<GameObject> (); 
		/// <summary>
		/// One queue per list keeps the rows built by its loader, so the next call of that loader
		/// can destroy them before building new ones.
		/// </summary>
		Queue<GameObject> tempFindFriendStorage = new Queue<GameObject> ();
		Queue<GameObject> tempWaitReviveFriendStorage = new Queue<GameObject> ();
		Queue<GameObject> tempSystemRecomondFriendStorage = new Queue<GameObject> ();

		void Awake ()
		{
				Instance = this;
		}
		/// <summary>
		/// 加载好友列表的方法
		/// </summary>
		public void LoadFriendListData (Dictionary<string,object> jsondata, bool isWrite = true)
		{
				// Destroy is deferred to the end of the frame, so old rows may still be children
				// of the grid while the new ones are added.
				if (tempFriendListStorage.Count > 0) {

						foreach (GameObject tempItem in tempFriendListStorage) {
								Destroy (tempItem);
						}
				}
		
				List<FriendDataItem> friendDataList = new List<FriendDataItem> ();
		
				// The count value, not the length of userlist, drives the label, the no-friend
				// hint and whether userlist is read at all; a count of 0 shows the hint and builds
				// no rows even if userlist holds entries.
				int count = int.Parse (jsondata ["count"].ToString ());
				List<object> userList = jsondata ["userlist"] as List<object>;
		
				friendCountLab.text = count.ToString ();
				if (count > 0) {
						noFriendHintLab.gameObject.SetActive (false);
						foreach (object tempitem in userList) {
								FriendDataItem tempFriendData;
								tempFriendData = new FriendDataItem ();
								Dictionary<string,object> friendInfoData = tempitem as Dictionary<string,object>;
					
								// Every key read here must exist and the numeric ones must parse,
								// or the lookup or int.Parse throws and the load stops after the
								// old rows were already destroyed.
								tempFriendData.UserId = friendInfoData ["userid"].ToString ();
								tempFriendData.UserName = friendInfoData ["name"].ToString ();
								tempFriendData.Icon = friendInfoData ["icon"].ToString ();
								tempFriendData.G_Rank = int.Parse (friendInfoData ["gr_position"].ToString ());
								tempFriendData.IsVip = int.Parse (friendInfoData ["isvip"].ToString ());
								tempFriendData.Score = int.Parse (friendInfoData ["score"].ToString ());
								tempFriendData.SendHpstatus = int.Parse (friendInfoData ["sendHPstatus"].ToString ());
								tempFriendData.Province = friendInfoData ["province"].ToString ();
								friendDataList.Add (tempFriendData);
								string infoStr = "||";
								foreach (KeyValuePair<string,object> i in friendInfoData) {
										infoStr += i.ToString () + "||";
								}
						}
				} else {
						noFriendHintLab.gameObject.SetActive (true);
				}
		
		
				// Rows are stacked 63 units apart, so row 0 sits at y 0 and row 2 at y -126 before
				// the grid repositions them.
				for (int i = 0; i < friendDataList.Count; i++) {
						GameObject newItem = Instantiate (friendItem) as GameObject;
			
						newItem.transform.parent = friendListGridObj.transform;
						newItem.transform.localScale = new Vector3 (1, 1, 1);
						newItem.transform.localPosition = new Vector3 (0, -63 * i, 0);
						newItem.SetActive (true);
			
						newItem.GetComponent<FriendItem> ().InitFriendItem (friendDataList [i]);
						tempFriendListStorage.Enqueue (newItem);
				}
		
				friendListGridObj.GetComponent<UIGrid> ().repositionNow = true;
				// Stopping the named coroutine before starting it means only the latest JSON is
				// being written when loads arrive in quick succession.
				if (isWrite) {
						string jsonStr = Json.Serialize (jsondata);
						DataWrite.Instance.StopCoroutine ("LoadFriendListDataToLocal");
						DataWrite.Instance.StartCoroutine ("LoadFriendListDataToLocal", jsonStr);
				}
		}
		/// <summary>
		/// 查找好友
		/// </summary>
		/// <param name="jsondata">Jsondata.</param>
		public void LoadFindFriendData (Dictionary<string,object> jsondata)
		{
				if (tempFindFriendStorage.Count > 0) {
						foreach (GameObject tempItem in tempFindFriendStorage) {
								Destroy (tempItem);
						}
				}

				// The search response holds one user at the top level, under sid, username and
				// icon, so this list always has exactly one entry.
				List<FriendDataItem> searchFriendDataList = new List<FriendDataItem> ();

				//load friend data
				FriendDataItem fdi;
				fdi = new FriendDataItem ();

				fdi.UserId = jsondata ["sid"].ToString ();
				fdi.UserName = jsondata ["username"].ToString ();
				fdi.Icon = jsondata ["icon"].ToString ();
				searchFriendDataList.Add (fdi);

				//build friend object
				foreach (FriendDataItem fd in searchFriendDataList) {
						// No local position is set here; the single row is placed by the grid
						// reposition below.
						GameObject newItem = Instantiate (findFriendItem) as GameObject;
			
						newItem.transform.parent = findFriendGridObj.transform;
						newItem.transform.localScale = new Vector3 (1, 1, 1);
						newItem.SetActive (true);
			
						newItem.GetComponent<FindFriendItem> ().InitFindFriendItem (fd);
						tempFindFriendStorage.Enqueue (newItem);
				}
				// Unlike the other three loaders, search results are not passed to DataWrite.
				findFriendGridObj.GetComponent<UIGrid> ().repositionNow = true;

		}

		/// <summary>
		/// 加载等待帮忙复活的数据
		/// </summary>
		/// <param name="jsondata">Jsondata.</param>
		public void LoadWaitReviveFriendData (Dictionary<string,object> jsondata, bool isWrite = true)
		{
				if (tempWaitReviveFriendStorage.Count > 0) {

						foreach (GameObject tempItem in tempWaitReviveFriendStorage) {
								Destroy (tempItem);
						}
				}
				List<FriendDataItem> waitReviveItemList = new List<FriendDataItem> ();

				// Same count rule as the friend list: 0 shows the waiting-revive hint and builds
				// nothing, and only id, name and icon are read per entry.
				int count = int.Parse (jsondata ["count"].ToString ());
				List<object> userList = jsondata ["userlist"] as List<object>;
				waitReviveCountLab.text = count.ToString ();
				if (count > 0) {
						waitReviveHintLab.gameObject.SetActive (false);
						foreach (object tempitem in userList) {
								FriendDataItem tempFriendData;
								tempFriendData = new FriendDataItem ();
								Dictionary<string,object> friendInfoData = tempitem as Dictionary<string,object>;

								tempFriendData.UserId = friendInfoData ["userid"].ToString ();
								tempFriendData.UserName = friendInfoData ["name"].ToString ();
								tempFriendData.Icon = friendInfoData ["icon"].ToString ();
								waitReviveItemList.Add (tempFriendData);

						}
				} else {
						waitReviveHintLab.gameObject.SetActive (true);
				}
		
				for (int i = 0; i < waitReviveItemList.Count; i ++) {
						GameObject newItem = Instantiate (waitReviveItem) as GameObject;
			
						newItem.transform.parent = reviveFriendGridObj.transform;
						newItem.transform.localScale = new Vector3 (1, 1, 1);
						newItem.transform.localPosition = new Vector3 (0, -63 * i, 0);
						newItem.SetActive (true);
			
						newItem.GetComponent<WaitReviveItem> ().InitWaitReviveItem (waitReviveItemList [i]);
						tempWaitReviveFriendStorage.Enqueue (newItem);
				}
		
				reviveFriendGridObj.GetComponent<UIGrid> ().repositionNow = true;
		
				// Written through its own DataWrite coroutine, stopped and restarted the same way
				// as the friend list.
				if (isWrite) {
						string jsonStr = Json.Serialize (jsondata);
						DataWrite.Instance.StopCoroutine ("LoadRequestFriendsListToLocal");
						DataWrite.Instance.StartCoroutine ("LoadRequestFriendsListToLocal", jsonStr);
				}
		
		
		}
		
		/// <summary>
		/// 加载系统推荐好友数据
		/// </summary>
		/// <param name="jsondata">Jsondata.返回的Json信息</param>
		/// <param name="isWrite">是否写到本地</param>
		public void LoadSystemRecomondFriendData (Dictionary<string,object> jsondata, bool isWrite = true)
		{
				if (tempSystemRecomondFriendStorage.Count > 0) {

						foreach (GameObject tempItem in tempSystemRecomondFriendStorage) {
								Destroy (tempItem);
						}
				}
				List<FriendDataItem> systemRecomondItemList = new List<FriendDataItem> ();

				// No count label is updated for recommendations; count only toggles the hint and
				// gates reading userlist.
				int count = int.Parse (jsondata ["count"].ToString ());
				
				List<object> userList = jsondata ["userlist"] as List<object>;
				
				if (count > 0) {
						systemRecommendHintLab.gameObject.SetActive (false);
						foreach (object tempitem in userList) {
								FriendDataItem tempFriendData;
								tempFriendData = new FriendDataItem ();
								Dictionary<string,object> friendInfoData = tempitem as Dictionary<string,object>;
								
								tempFriendData.UserId = friendInfoData ["userid"].ToString ();
								tempFriendData.UserName = friendInfoData ["name"].ToString ();
								tempFriendData.Icon = friendInfoData ["icon"].ToString ();
								systemRecomondItemList.Add (tempFriendData);
						}
				} else {
						systemRecommendHintLab.gameObject.SetActive (true);
				}
		
				for (int i = 0; i < systemRecomondItemList.Count; i ++) {
						GameObject newItem = Instantiate (systemRecommendItem) as GameObject;
			
						newItem.transform.parent = systemRecommondGridObj.transform;
						newItem.transform.localScale = new Vector3 (1, 1, 1);
						// The two-argument Vector3 leaves z at 0, matching the other lists.
						newItem.transform.localPosition = new Vector3 (0, -63 * i);
						newItem.SetActive (true);
			
						newItem.GetComponent<SystemRecommendItem> ().InitSystemRecommendItem (systemRecomondItemList [i]);
						tempSystemRecomondFriendStorage.Enqueue (newItem);
				}
				systemRecommondGridObj.GetComponent<UIGrid> ().repositionNow = true;
		
				if (isWrite) {
						string jsonStr = Json.Serialize (jsondata);
						DataWrite.Instance.StopCoroutine ("LoadRecommendFriendsListDataToLocal");
						DataWrite.Instance.StartCoroutine ("LoadRecommendFriendsListDataToLocal", jsonStr);
				}
		}
		/// <summary>
		/// 同意添加好友后，更新自己的推荐好友面板非全部添加好友面板
		/// </summary>
		public void UpgradeRecomendGrid()
		{	    
			// Called after a row was removed, for example by FindFriendItem.AddFriend. Both grids
			// are flagged on each call, whichever one held the row, so the gap it left is closed.
			systemRecommondGridObj.GetComponent<UIGrid> ().repositionNow = true;
			findFriendGridObj.GetComponent<UIGrid> ().repositionNow = true;
		} 
}
