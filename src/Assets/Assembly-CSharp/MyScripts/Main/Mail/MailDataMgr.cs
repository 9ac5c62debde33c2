/*
 * Turns a mail-list reply into rows on the two mail grids. LoadMailNetData parses the reply into
 * MailDataItem entries and destroys the rows its last load of that type built. It then
 * instantiates one row per entry under the matching grid and passes the entry to the row's init
 * method. Rows of each type are kept in their own queue so the next load can remove them, while
 * ClearMail destroys every child of both grids.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailDataMgr : MonoBehaviour {
	public static MailDataMgr Instance;

	[SerializeField]
	GameObject systemMailGridObj;
	[SerializeField]
	GameObject systemMailItemObj;
	[SerializeField]
	GameObject systemMailHintObj;
	[SerializeField]
	GameObject myMailGridObj;
	[SerializeField]
	GameObject myMailItemObj;
	[SerializeField]
	GameObject myMailHintObj;

	public GameObject LeftNewsHintObj, RightNewsHintObj;

	/// <summary>
	/// Rows built by earlier loads of each type, kept so that the next load of the same type can
	/// destroy them.
	/// </summary>
	Queue<GameObject> tempStorageForSystemMailQueue=new Queue<GameObject>();
	Queue<GameObject> tempStorageForMyMailQueue=new Queue<GameObject>();

	/// <summary>
	/// Shared by both mail types and cleared at the start of each load, so it holds only the
	/// entries of the latest reply.
	/// </summary>
	List<MailDataItem> mailDataList=new List<MailDataItem>();

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Destroys all rows under both grids, whichever load built them; the two queues keep their
	/// references.
	/// </summary>
	public void ClearMail(){
		if (myMailGridObj.transform.childCount > 0) {
			foreach (Transform child in myMailGridObj.transform) {
				Destroy (child.gameObject);
			}
		}

		if (systemMailGridObj.transform.childCount > 0) {
			foreach (Transform child in systemMailGridObj.transform) {
				Destroy (child.gameObject);
			}
		}


	}

	public void LoadMailNetData (MailType type,Dictionary<string,object> jsonData,bool isWrite=true) { //解析邮件JSON数据

		mailDataList.Clear ();

		// When "count" is 0 the empty-list hint is shown, msglist is not read and no rows are
		// built.
		int count = int.Parse (jsonData ["count"].ToString ());

        Debug.LogError("Sys Mail Cnt ===================" + count);
	    List<object> msglist= jsonData ["msglist"]as List<object>;

	    switch (type) {
		case MailType.SystemMailType:
			if (tempStorageForSystemMailQueue.Count > 0) {
				foreach (GameObject obj in tempStorageForSystemMailQueue) {
					Destroy (obj);
				}
			}
	
			if (count > 0) {
				systemMailHintObj.SetActive (false);
				// System entries need the keys itemId, itemValue and info; the dictionary indexer
				// throws if one is missing.
				foreach (object obj in msglist) {
					MailDataItem data = new MailDataItem ();
					Dictionary<string,object> dic = obj as Dictionary<string,object>;
					data.ItemId = dic ["itemId"].ToString ();
					data.ItemValue = dic ["itemValue"].ToString ();
					data.Info = dic ["info"].ToString ();
					mailDataList.Add (data);
				}
			} else {
				systemMailHintObj.SetActive (true);
			}

			for (int i=0; i<mailDataList.Count; i++) {
				GameObject obj=Instantiate(systemMailItemObj)as GameObject;
				obj.transform.parent=systemMailGridObj.transform;
				obj.transform.localScale=Vector3.one;
				// Rows are placed 86 units apart going down, so the third row (i = 2) sits at y =
				// -172.
				obj.transform.localPosition=new Vector3(0,-86*i,0);
				obj.SetActive(true);
				obj.GetComponent<SystemMailItem>().InitSystemMailItem(mailDataList[i]);
				tempStorageForSystemMailQueue.Enqueue(obj);
			}
			systemMailGridObj.GetComponent<UIGrid>().enabled=true;

			break;
		case MailType.MyMailType:
			if (tempStorageForMyMailQueue.Count > 0) {
				foreach (GameObject obj in tempStorageForMyMailQueue) {
					Destroy (obj);
				}
			}

			if (count > 0) {
				myMailHintObj.gameObject.SetActive (false);
				// Personal entries need the keys userid, name, icon and isvip instead of the
				// system-mail keys.
				foreach (object obj in msglist) {
					MailDataItem data = new MailDataItem ();
					Dictionary<string,object> dic = obj as Dictionary<string,object>;
					data.UserId = dic ["userid"].ToString ();
					data.UserName = dic ["name"].ToString ();
					data.Icon = dic ["icon"].ToString ();
					data.IsVIP = dic ["isvip"].ToString ();
					mailDataList.Add (data);
				}
			} else {
				myMailHintObj.gameObject.SetActive (true);
			}

			for (int i=0; i<mailDataList.Count; i++) {
				GameObject obj=Instantiate(myMailItemObj)as GameObject;
				obj.transform.parent=myMailGridObj.transform;
				obj.transform.localScale=Vector3.one;
				obj.transform.localPosition=new Vector3(0,-86*i,0);
				obj.SetActive(true);
				obj.GetComponent<MyMailItem>().InitMyMailItem(mailDataList[i]);
				tempStorageForMyMailQueue.Enqueue(obj);
			}
			// Reposition lets the UIGrid rearrange the new rows after their manual placement.
			myMailGridObj.GetComponent<UIGrid>().Reposition();

			break;
		}

	}
}
