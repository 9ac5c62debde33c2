/*
 * Fills one system-mail row with its text and reward, and binds its button to LookOver, which
 * requests the system mail list again.
 */
using UnityEngine;

public class SystemMailItem : MonoBehaviour {
	[SerializeField]
	UILabel ItemIdLab;
	[SerializeField]
	UILabel ItemValueLab;
	[SerializeField]
	UIButton lookOverButton;

	string info=string.Empty;

	 EventDelegate ed= new EventDelegate();
	
	public void InitSystemMailItem(MailDataItem data){
		ItemIdLab.text = data.Info;
		// Only ItemId "1" and "2" set the value label; other ids leave it unchanged.
		if (data.ItemId == "1") {
			ItemValueLab.text="钻石 * "+data.ItemValue;
		} else if (data.ItemId == "2") {
			ItemValueLab.text="金币 * "+data.ItemValue;
		}
		info = data.Info;
		ed.target=this;
		ed.methodName="LookOver";
		lookOverButton.onClick.Clear();
		lookOverButton.onClick.Add(ed);
	}

	public void LookOver(){
		NetWorkMgr.Instance.GetSystemMail ();
	}


}
