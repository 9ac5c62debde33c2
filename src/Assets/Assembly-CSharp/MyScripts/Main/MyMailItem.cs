/*
 * Fills one personal-mail row and lets the player claim a heart from its sender. InitMyMailItem
 * sets the icon, id, name and VIP badge, then binds the button to ReceiveHeart with the sender's
 * id as the argument.
 */
using UnityEngine;

public class MyMailItem : MonoBehaviour {
	[SerializeField]
	UISprite iconSprite;
	[SerializeField]
	UILabel userIdLab;
	[SerializeField]
	UILabel userNameLab;
	[SerializeField]
	UISprite vip;
	[SerializeField]
	UIButton receiveHeartButton;

	EventDelegate ed= new EventDelegate();

	public void InitMyMailItem(MailDataItem data){
		// The icon value is appended to "tx": icon "3" gives sprite "tx3".
		iconSprite.spriteName = "tx"+data.Icon;
		userIdLab.text = data.UserId;
		userNameLab.text = data.UserName;
		if (data.IsVIP == "1") {
			vip.gameObject.SetActive(true);
		} else {
			vip.gameObject.SetActive(false);
		}

		ed.target = this;
		ed.methodName = "ReceiveHeart";
		ed.parameters[0] = new EventDelegate.Parameter(data.UserId);
		receiveHeartButton.onClick.Clear ();
		receiveHeartButton.onClick.Add (ed);

	}

	public void ReceiveHeart(string fid){
		// At 5 hearts or more only a notice is shown. Otherwise the request is sent, this row's
		// button is disabled, one heart is added locally and the counters are refreshed.
		if (PlayerDataMgr.PlayerHearts >= 5) {
			NtfMgr.Instance.ShowNtf("您的体力已满，暂时不能增加！",NtfSize.min,1,NtfLabelColorType.White);
		} else {
			NetWorkMgr.Instance.GetHP(fid);
			receiveHeartButton.enabled=false;
			PlayerDataMgr.Instance.AddHeart(1);
			MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
		}

	}
}
