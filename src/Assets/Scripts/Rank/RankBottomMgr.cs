using UnityEngine;

public class RankBottomMgr : MonoBehaviour {

	public static RankBottomMgr Instance;


	void Awake(){

		Instance = this;
	}

	/// <summary>
	/// 打开任务界面
	/// </summary>
	public void OpenTaskUI(){
		
		TaskUIMgr.Instance.ShowTask();
	}

	/// <summary>
	/// 打开邮箱
	/// </summary>
	public void OpenMail(){
		if(MailDataMgr.Instance.LeftNewsHintObj.activeSelf){
			MailMgr.Instance.OpenSystemMailUI();
		}else if(MailDataMgr.Instance.RightNewsHintObj.activeSelf){
			MailMgr.Instance.OpenMyMailUI();
		}else{
			MailMgr.Instance.OpenSystemMailUI();
		}

	}

	/// <summary>
	/// 打开设置界面
	/// </summary>
	public void OpenSetting(){
		
		Setting.Instance.ActiveSetting();
	}

	/// <summary>
	/// 打开个人信息界面
	/// </summary>
	public void OpenPersonCardUI(){
		
		PersonalInfoMgr.Instance.OpenPersonalInfoUI ();
	}

	/// <summary>
	/// 打开我的好友界面
	/// </summary>
	public void OpenMyFriendUI(){
		
		FriendMgr.Instance.OpenMyFriendUI ();
	}

	public void OpenShopUI(){
		
		ShopMgr.Instance.OpenShopUI();
	}

	public void OpenNoticeUI(){
		
		NoticeMgr.Instance.OpenNoticeUITwo();
	}
}
