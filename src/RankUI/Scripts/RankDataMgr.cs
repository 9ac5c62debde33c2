using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KyleMiniJSON;

public class RankDataMgr : MonoBehaviour
{



		#region Variable

		/// <summary>
		/// 单例
		/// </summary>
		public static RankDataMgr Instance;

		/// <summary>
		/// 剩余赠送心的次数
		/// </summary>
		public int ResendHPcount;
		public int RecordLastResendHpCount;

		[SerializeField]
		private GameObject myRankGridObj;
	
		[SerializeField]
		private GameObject worldRankGridObj;
	
		[SerializeField]
		private GameObject friendRankGridObj;
	
		[SerializeField]
		private GameObject rankItemObj;
	
		[SerializeField]
		public GameObject rankItemMeObj;

		[SerializeField]
		private GameObject mailNewsHintObj;

		[SerializeField]
		private GameObject friendNewsHintObj;

		[SerializeField]
		public GameObject ShopHintObj;
	
		/// <summary>
		/// 之前的个人排名的数据
		/// </summary>
		Queue<GameObject> tempMyRankStorage = new Queue<GameObject> ();

		/// <summary>
		/// 之前的世界排名数据
		/// </summary>
		Queue<GameObject> tempWorldRankStorage = new Queue<GameObject> ();

		/// <summary>
		/// 之前的好友排名数据
		/// </summary>
		Queue<GameObject> tempFriendRankStorage = new Queue<GameObject> ();

		#endregion

		#region Action
		void Awake ()
		{
		
				Instance = this;
		}




		public void LoadRankData (RankType type, Dictionary<string,object> jsondata,bool isWrite = true)
		{
				clearItem (type);
				List<RankDataItem> itemList = new List<RankDataItem> ();
				
				RankDataItem myItem = new RankDataItem ();
		
				int cnt = int.Parse (jsondata ["count"].ToString ());
				if (type == RankType.FriendRank) {
					ResendHPcount = int.Parse (jsondata ["resendHPcount"].ToString ());

					if(ResendHPcount==10){
						RecordLastResendHpCount = ResendHPcount;
					}
				} 
		
				List<object> list = jsondata ["userlist"] as List<object>;
		
				if (cnt > 0) {
			
						for (int i = 0; i < list.Count; i++) {

								RankDataItem item = new RankDataItem ();
								Dictionary<string,object> rankItem = list [i] as Dictionary<string,object>;
								item.UserId = rankItem ["userid"].ToString ();
								item.UserName = rankItem ["name"].ToString ();
								item.Icon = rankItem ["icon"].ToString ();
								item.Score = rankItem ["score"].ToString ();
								if(type==RankType.FriendRank){
									item.RankPosition = i+1;
								}else{
									item.RankPosition = int.Parse (rankItem ["gr_position"].ToString ());
								}
								item.IsVIP = rankItem ["isvip"].ToString();
								if(rankItem.ContainsKey("province"))
								{
									if(string.IsNullOrEmpty(rankItem ["province"].ToString()))
										item.Province="澳门" ;
									else
								        item.Province =  rankItem ["province"].ToString();

								}
								else
								{
									item.Province ="香港";
								}

								if(type==RankType.FriendRank){
									item.SendHPstatus = rankItem["sendHPstatus"].ToString();
								}else{
									item.SendHPstatus = "0";
								}

								if (item.UserId == PlayerDataMgr.Instance.UserId) {
										myItem = item;
										continue;
								} else {
										itemList.Add (item);
								}
						}
				} else {
						Debug.LogError ("您的该排行只有您一人独占鳌头！");
				}


		
				if (!rankItemMeObj.activeSelf) {
						rankItemMeObj.SetActive (true);
				}

				rankItemMeObj.GetComponent<RankItem> ().InitRankItem (myItem);
				rankItemMeObj.GetComponent<RankItem> ().RefreshSelfInfo ();
		
				for (int i = 0; i < itemList.Count; i++) {
						RankDataItem item = itemList [i];
						GameObject go = Instantiate (rankItemObj) as GameObject;
			
						switch (type) {
						case RankType.MyRank:
								go.transform.parent = myRankGridObj.transform;
								tempMyRankStorage.Enqueue (go);
								break;
			
						case RankType.WorldRank:
								go.transform.parent = worldRankGridObj.transform;
								tempWorldRankStorage.Enqueue (go);
								break;
			
						case RankType.FriendRank:
								go.transform.parent = friendRankGridObj.transform;
								tempFriendRankStorage.Enqueue (go);
								break;
			
						default:
								Debug.LogError ("排行出错！");
								break;
						}
			
						go.transform.localScale = new Vector3 (1f, 1f, 1f);
						go.transform.localPosition = new Vector3 (0f, -59f * i, 0f);
						go.SetActive (true);
						go.GetComponent<RankItem> ().InitRankItem (item);
				}
		
				switch (type) {
				case RankType.MyRank:
						if (isWrite) {
								string tempStr = Json.Serialize (jsondata);
								DataWrite.Instance.StopCoroutine ("LoadMyRankDataToLocal");
								DataWrite.Instance.StartCoroutine ("LoadMyRankDataToLocal", tempStr);
						}

						myRankGridObj.GetComponent<UIGrid> ().repositionNow = true;
						break;
			
				case RankType.WorldRank:
						if (isWrite) {
								string tempStr = Json.Serialize (jsondata);
								DataWrite.Instance.StopCoroutine ("LoadPeakednessRankDataToLocal");
								DataWrite.Instance.StartCoroutine ("LoadPeakednessRankDataToLocal", tempStr);
						}

						worldRankGridObj.GetComponent<UIGrid> ().repositionNow = true;
						break;
			
				case RankType.FriendRank:
						if (isWrite) {
								string tempStr = Json.Serialize (jsondata);
								DataWrite.Instance.StopCoroutine ("LoadFriendRankDataToLocal");
								DataWrite.Instance.StartCoroutine ("LoadFriendRankDataToLocal", tempStr);
						}

						friendRankGridObj.GetComponent<UIGrid> ().repositionNow = true;
						break;
				}
		
				StopCoroutine ("delayLoadRankData");
				StartCoroutine (delayLoadRankData (type));
		}
	
		IEnumerator delayLoadRankData (RankType type)
		{
				yield return new WaitForSeconds (0.2f);
				switch (type) {
				case RankType.MyRank:
						myRankGridObj.GetComponent<UIGrid> ().repositionNow = true;
						break;
		
				case RankType.WorldRank:
						worldRankGridObj.GetComponent<UIGrid> ().repositionNow = true;
						break;
		
				case RankType.FriendRank:
						friendRankGridObj.GetComponent<UIGrid> ().repositionNow = true;
						break;
				}
		}

		void clearItem (RankType type)
		{
		
				switch (type) {
				case RankType.MyRank:
						if (tempMyRankStorage.Count > 0) {
								foreach (GameObject item in tempMyRankStorage) {
										Destroy (item);
								}
				
						}
			
						tempMyRankStorage.Clear ();
						break;
		
				case RankType.WorldRank:
						if (tempWorldRankStorage.Count > 0) {
								foreach (GameObject item in tempWorldRankStorage) {
										Destroy (item);
								}
				
						}
			
						tempWorldRankStorage.Clear ();
						break;
		
				case RankType.FriendRank:
			
						if (tempFriendRankStorage.Count > 0) {
								foreach (GameObject item in tempFriendRankStorage) {
										Destroy (item);
								}
				
						}
			
						tempFriendRankStorage.Clear ();
						break;
				}
		
		}

		public void RefreshSendHeartCount (Dictionary<string,object> jsondata)
		{

				ResendHPcount = int.Parse (jsondata ["recount"].ToString ());

		}

		public void InitMeItem ()
		{
				RankDataItem myItem = new RankDataItem ();
				RankDataItem item = new RankDataItem ();
				item.UserId = string.Empty;
				item.UserName = PlayerDataMgr.Instance.UserName;
				item.Icon = PlayerDataMgr.Instance.Icon;
				item.Score = PlayerDataMgr.Instance.GetHighestScore ().ToString ();
				item.RankPosition = 1;
				item.IsVIP = PlayerDataMgr.Instance.GetVIPActiveState () ? "1" : "0";
				item.SendHPstatus = "0";
		
				if (!rankItemMeObj.activeSelf) {
						rankItemMeObj.SetActive (true);
				}
		
				myItem = item;

				rankItemMeObj.GetComponent<RankItem> ().InitRankItem (myItem);
				rankItemMeObj.GetComponent<RankItem> ().RefreshSelfInfo ();
		}
	

		#endregion

		public void NewsRefresh (Dictionary<string, object> jsonData)
		{

			//hasnewrequest 未读的好友请求
			//hasnewmsg 未读的点过赞的留言的数量
			//hasnewsysmsg 未读的系统消息数量

			int hasnewmsg = int.Parse (jsonData ["hasnewmsg"].ToString ());
			int hasnewrequest = int.Parse (jsonData ["hasnewrequest"].ToString ());
			int hasnewsysmsg = int.Parse (jsonData ["hasnewsysmsg"].ToString ());
			if (hasnewmsg > 0 || hasnewsysmsg > 0) {
				MainMenu.Instance.MailHint.gameObject.SetActive (true);

				if (hasnewmsg > 0) {
					MailDataMgr.Instance.RightNewsHintObj.SetActive (true);
				} else {
					MailDataMgr.Instance.RightNewsHintObj.SetActive (false);
				}

				if (hasnewsysmsg > 0) {
					MailDataMgr.Instance.LeftNewsHintObj.SetActive (true);
				} else {
					MailDataMgr.Instance.LeftNewsHintObj.SetActive (false);
				}
			} else {
				MainMenu.Instance.MailHint.gameObject.SetActive (false);
				MailDataMgr.Instance.RightNewsHintObj.SetActive (false);
				MailDataMgr.Instance.LeftNewsHintObj.SetActive (false);
			}

			if (hasnewrequest > 0) {
				MainMenu.Instance.FriendHint.gameObject.SetActive (true);
				FriendDataMgr.Instance.FriendNewHintObj.SetActive (true);
			} else {
				MainMenu.Instance.FriendHint.gameObject.SetActive (false);
				FriendDataMgr.Instance.FriendNewHintObj.SetActive (false);
			}
		
		}
}
