/*
 * Shows a panel for unlocking a scene through past results and records the unlock.
 * ShowUnlockSceneItem fills the labels from that scene's "UnLockMapInfo" JSON entry, which names a
 * prerequisite scene and a required distance; the public UnlockScene then checks both and writes
 * the lock pref. InitMapUnlock must run first, because it sets the fields the check reads.
 */
using UnityEngine;
using System.Collections.Generic;
using IxvatecMiniJSON;

public class MapUnlock : MonoBehaviour 
{
	public static MapUnlock Instance;
	public GameObject Root;
	public GameObject Bg;
	public UILabel LastSceneName;
	public UILabel NeedDis;
	public UILabel NeedMoney;
	private Dictionary<string,object> InfoDict;
	private int _SceneId=0;
	private int _CheckedDis;
	private int _CheckedSceneId;

	void Awake () 
	{
		Instance = this;
		LoadjsonData();
	}
	public void ShowUnlockSceneItem(int ID)
	{
		Root.SetActive(true);
		Bg.SetActive(true);
		InitMapUnlock(ID);
	}
	public void UnlockScene()
	{
		bool a=CheckUnlockTerm();
		if(a){
			UnlockScene(_SceneId);
			NtfMgr.Instance.ShowNtf("解锁成功！",NtfSize.min,1,NtfLabelColorType.Yellow);
		}
	}
	/// <summary>
	/// Writes "Scene{Id}Lock" with Id unchanged, unlike MapSelect.UnlockScene, which subtracts one
	/// from a map id.
	/// </summary>
	private void UnlockScene(int Id)
	{
		string PreKey="Scene"+Id.ToString()+"Lock";
		SPPrefs.SetInt(PreKey,1);
	}
	private bool CheckUnlockTerm()
	{
		if(!PlayerDataMgr.Instance.CheckIfSceneUnlocked(_CheckedSceneId)){
			NtfMgr.Instance.ShowNtf("您尚未解锁上一场景!",NtfSize.min,1,NtfLabelColorType.Yellow);
			return false;
		}
		// Example: NeedDis 1000 with a stored Scene0Dis of 800 fails and shows the purchase
		// prompt.
		string PreKey="Scene"+_CheckedSceneId.ToString()+"Dis";
		int CurrDis=SPPrefs.GetInt(PreKey);
		if(CurrDis<_CheckedDis){
			NtfMgr.Instance.ShowNtf("未达到指定成绩,请购买!",NtfSize.mid,1,NtfLabelColorType.Yellow);
			return false;
		}
		return true;
	}
	private void LoadjsonData()
	{
		TextAsset a=(TextAsset)Resources.Load("Json/UnLockMapInfo");
		string jsonString=a.ToString();
		Dictionary<string, object> Unlockdict=Json.Deserialize(jsonString) as Dictionary<string,object>;
		InfoDict=Unlockdict["UnLockMapInfo"] as Dictionary<string,object>;
	}
	public void InitMapUnlock(int SceneId)
	{
		_SceneId=SceneId;
		// The entry must hold CheckName, NeedDis and CheckSceneId; the cost label is fixed at "5".
		Dictionary<string ,object> curinfo=InfoDict[_SceneId.ToString()] as Dictionary<string ,object>;
		LastSceneName.text=curinfo["CheckName"].ToString();
		NeedDis.text=curinfo["NeedDis"].ToString();
		NeedMoney.text="5";
		_CheckedDis=int.Parse(curinfo["NeedDis"].ToString());
		_CheckedSceneId=int.Parse(curinfo["CheckSceneId"].ToString());
	}
	public void Quit()
	{
		Root.gameObject.SetActive(false);
		Bg.SetActive(false);
	}


	
}
