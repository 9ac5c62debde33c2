/*
 * Slides the mail window in and out with a TweenTransform and chains a follow-up onto the end of
 * the tween. Opening blocks exit through PlayerDataMgr and shows the mask and the tween object. It
 * then points the one shared EventDelegate at the chosen tab method on MailButtonMgr and plays
 * forward. Closing points the same delegate at closeFirstMask and plays in reverse.
 */
using UnityEngine;

 public  class MailMgr : MonoBehaviour {
	public static MailMgr Instance;
	#region 属性
	[SerializeField]
	TweenTransform tweenTran;
	[SerializeField]
	GameObject firstMaskObj;

	EventDelegate eventDel=new EventDelegate();
	#endregion

	void Awake(){
		Instance = this;
	}

	void Start () {
		if (firstMaskObj.activeSelf) {
			firstMaskObj.SetActive (false);
		}

		if (tweenTran.gameObject.activeSelf) {
			tweenTran.gameObject.SetActive (false);
		}
	}

	enum MailPosUpdateType{
		SystemMail,
		MyMail
	};

	/// <summary>
	/// The tab is selected right away and again when the tween finishes; that second call is
	/// ignored because the tab is already marked active.
	/// </summary>
	public void OpenSystemMailUI(){
		openMail(MailPosUpdateType.SystemMail);
		MailButtonMgr.Instance.ClickSystemMail ();
	}

	public void OpenMyMailUI(){
		openMail(MailPosUpdateType.MyMail);
		MailButtonMgr.Instance.ClickMyMail();
	}

	void openMail(MailPosUpdateType type){
		PlayerDataMgr.Instance.IsAllowExit = false;
		firstMaskObj.SetActive (true);
		tweenTran.gameObject.SetActive (true);
		tweenTran.onFinished.Clear ();
		eventDel.target = MailButtonMgr.Instance;
		switch (type) {
		case MailPosUpdateType.SystemMail:
			eventDel.methodName = "ClickSystemMail";
			break;
		case MailPosUpdateType.MyMail:
			eventDel.methodName = "ClickMyMail";
			break;
		}

		tweenTran.onFinished.Add(eventDel);
		tweenTran.PlayForward ();
	}

	public void CloseMail(){
		tweenTran.onFinished.Clear ();
		eventDel.target = this;
		eventDel.methodName = "closeFirstMask";
		tweenTran.onFinished.Add(eventDel);
		tweenTran.PlayReverse ();

	}

	void closeFirstMask(){
		firstMaskObj.SetActive (false);
		tweenTran.gameObject.SetActive (false);
		PlayerDataMgr.Instance.IsAllowExit = true;
	}
		
}
