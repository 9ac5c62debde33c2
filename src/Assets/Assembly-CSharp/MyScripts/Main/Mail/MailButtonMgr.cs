/*
 * Switches the mail panel between its system-mail and personal-mail tabs. Each click goes through
 * openScrollView, which first resets both tabs to their off sprite and clickable state, then marks
 * the chosen tab on, shows its scroll view through MailScrollViewMgr and asks NetWorkMgr for that
 * list. The active tab ignores clicks until the other tab is chosen or the object is disabled.
 */
using UnityEngine;

public class MailButtonMgr : MonoBehaviour {
	public static MailButtonMgr Instance;

	[SerializeField]
	UIButton systemMailBtn;
	[SerializeField]
	UIButton myMailBtn;

	string systemMailOn = "xitongyouxiang";
	string systemMailOff = "xitongyouxiang1";
	string myMailOn = "wodeyouxiang";
	string myMailOff = "wodeyouxiang1";

	bool isAllowClickSystemMail = true;
	bool isAllowClickMyMail = true;


	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Making both tabs clickable again lets the next opening of the panel refetch the tab that was
	/// last active.
	/// </summary>
	void OnDisable(){
		isAllowClickSystemMail = true;
		isAllowClickMyMail = true;
	}

	public void ClickSystemMail(){
		if (isAllowClickSystemMail) {
			openScrollView(MailType.SystemMailType);
		}
	}
	
	public void ClickMyMail(){
		if (isAllowClickMyMail) {
			openScrollView(MailType.MyMailType);
		}
	}


	void openScrollView(MailType type){
		isAllowClickSystemMail = true;
		isAllowClickMyMail = true;

		systemMailBtn.normalSprite = systemMailOff;
		myMailBtn.normalSprite = myMailOff;

		switch (type) {
		case MailType.MyMailType:
			isAllowClickMyMail = false;
			myMailBtn.normalSprite = myMailOn;
			MailScrollViewMgr.Instance.DisplayScrollViewMyMail();
			NetWorkMgr.Instance.GetMyMail();
			break;
		case MailType.SystemMailType:
			isAllowClickSystemMail = false;
			systemMailBtn.normalSprite = systemMailOn;
			MailScrollViewMgr.Instance.DisplayScrollViewSystemMail();
			NetWorkMgr.Instance.GetSystemMail();

			break;
		}
	}


}
