/// <summary>
/// 地图和关卡选际
/// </summary>

using UnityEngine;
using System.Collections.Generic;
using IxvatecMiniJSON;


/// <summary>
/// Runs the map selection screen with four maps: it shows which maps are locked, highlights one as
/// selected, and either passes the choice to the mini-map selection or starts a run directly.
/// Unlock state is stored in SPPrefs under "Scene{n}Lock", where a nonzero value means map n+1 is
/// unlocked; UnlockScene writes these keys and CheckUnlockTerm reads them. ShowMapSelect and
/// UnlockCurrentSelected both finish in CheckAllUnlock, which refreshes the lock icons and calls
/// one ShowOutLine method to select the highest unlocked map. Each ShowOutLine method sets the
/// static CurrentSelectMapId (1 to 4) and switches the preview scene and sky, and EnterIntoMiniMap
/// reads that id to decide whether to continue. Instance is assigned in Start, so it is null before
/// then.
/// </summary>
public class MapSelect : MonoBehaviour 
{
	public static MapSelect Instance;
	public GameObject mRootObj;
	[HideInInspector]
	public static int CurrentSelectMapId=1;
	/// <summary>
	/// Markers for maps 2 to 4 only; entry i-1 belongs to key Scene{i}Lock, so map 1 has no lock
	/// marker.
	/// </summary>
	public GameObject[] SceneLock = new GameObject[3];
	public GameObject[] SceneUnLock = new GameObject[3];
	/// <summary>
	/// Indexed by map number minus one, covering all four maps.
	/// </summary>
	public GameObject[] Outline=new GameObject[4];
	public GameObject TutorialSceneObj;
	public GameObject[] SceneItemObj = new GameObject[4];
	public GameObject UnlockMapNtf;
	private Dictionary<string,object> InfoDict;


	void Start()
	{
		Instance = this;
		// Writes Scene0Lock on every start, so map 1 counts as unlocked for EnterIntoMiniMap; the
		// other maps are left as stored.
		UnlockScene(1);
		TutorialSceneObj.SetActive(false);
	}
	public void EnableMapSelect()
	{
		mRootObj.SetActive(true);
		UnlockMapNtf.gameObject.SetActive(false);
	}
	public void UnlockCurrentSelected()
	{
		// When Spend returns false, this shows the shortage message, closes the dialog and returns
		// before anything is unlocked.
		if(!PlayerDataMgr.Instance.Spend(Datatype.Gems,200)){
			PropMgr.Instance.GoldAndGemsNtf.ShowNtf("您的宝石不足，请到商店购买！");
			QuitNtf();
			return;
		}
		MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
		// UnlockScene turns the 1-based map into key Scene{id-1}Lock; map 3 (desert) writes
		// Scene2Lock, the key ShowOutLine3 checks.
		UnlockScene(CurrentSelectMapId);
		QuitNtf();
		NtfMgr.Instance.ShowNtf("恭喜您解锁成功！",NtfSize.min,1,NtfLabelColorType.OutLine);
		// Recomputes the icons; the selection then moves to the highest unlocked map, which is not
		// always the one just bought.
		CheckAllUnlock();
	}
	private void ShowUnlockNtf()
	{
		UnlockMapNtf.gameObject.SetActive(true);
	}
	public void QuitNtf()
	{
		UnlockMapNtf.gameObject.SetActive(false);
	}
	public void ShowMapSelect()
	{
		mRootObj.SetActive(true);
		CheckAllUnlock();
		UnlockMapNtf.gameObject.SetActive(false);
	}
	private void LoadjsonData()
	{
		// Resources.Load returns null for a missing asset, and ToString on it then throws.
		TextAsset a=(TextAsset)Resources.Load("Json/UnLockMapInfo");
		string jsonString=a.ToString();
		Dictionary<string, object> Unlockdict=Json.Deserialize(jsonString) as Dictionary<string,object>;
		// Throws KeyNotFoundException if the top-level object lacks this key.
		InfoDict=Unlockdict["UnLockMapInfo"] as Dictionary<string,object>;
	}

	#region Test
	public void DisableMap()
	{
		mRootObj.SetActive(false);
	}

	#endregion
	public void CheckAllUnlock()
	{
		// Stays 0 when none of maps 2 to 4 is unlocked, which selects map 1.
		int CurrId=0;
		for(int i=1;i<4;i++)
		{
			if(CheckUnlockTerm(i))
			{
				SceneLock[i-1].SetActive(false);
				SceneUnLock[i-1].SetActive(true);
				CurrId=i;
			}
			else
			{
				SceneLock[i-1].SetActive(true);
				SceneUnLock[i-1].SetActive(false);
			}
		}
		// CurrId is the last unlocked index found; with Scene1Lock and Scene2Lock set but not
		// Scene3Lock it is 2, so ShowOutLine3 selects map 3.
		switch(CurrId)
		{
		case 0:
			ShowOutLine1();
			break;
		case 1:
			ShowOutLine2();
			break;
		case 2:
			ShowOutLine3();
			break;
		case 3:
			ShowOutLine4();
			break;
		}
	}
	public bool IsSceneUnLocked(int SceneId)
	{
		return CheckUnlockTerm(SceneId);
	}
	/// <summary>
	/// Id is the map number minus one; a missing key defaults to 0, meaning locked, and any other
	/// stored value means unlocked.
	/// </summary>
	private bool CheckUnlockTerm(int Id)
	{
		string PreKey="Scene"+Id.ToString()+"Lock";
		int a=SPPrefs.GetInt(PreKey,0);
		if(a==0)
		{
			return false;
		}
		return true;
	}
	public void TestChooseChina()
	{
		if(!PlayerDataMgr.Instance.CheckIfSceneUnlocked(2)){
			MapUnlock.Instance.ShowUnlockSceneItem(2);
			return;
		}
		if(CellMgr.Instance !=null)
		{
			// Scene id 0 is China; the other Choose methods use 1 for City, 2 for Desert and 3 for
			// Iceland.
			PlayerManager.CurrentSceneId=0;
			CellSceneMgr.Instance.EnableChinaScene();
			CellMgr.Instance.createStartRoad();
			GameOver.Instance.PlayGame();
			// Started by name, so renaming DelayToDisAbleMap stops this without a compile error;
			// the 0.3 s wait hides the screen after the run has begun.
			StartCoroutine("DelayToDisAbleMap");
			SoundManager.Instance.PlayBackMusic(BackMusicType.ChineseStyle);
			FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Gemetery);
		}
	}
	private System.Collections.IEnumerator DelayToDisAbleMap()
	{
		yield return new WaitForSeconds(0.3f);
		DisableMap();
	}
	public void TestChooseDesert()
	{
		if(!PlayerDataMgr.Instance.CheckIfSceneUnlocked(1)){
			MapUnlock.Instance.ShowUnlockSceneItem(1);
			return;
		}
		PlayerManager.CurrentSceneId=2;
		CellSceneMgr.Instance.EnableDesertScene();
		CellMgr.Instance.createStartRoad();
		GameOver.Instance.PlayGame();
		StartCoroutine("DelayToDisAbleMap");
		SoundManager.Instance.PlayBackMusic(BackMusicType.DeadlyDesert);
		// These two calls take CurrentSceneId minus one (1 for desert), a different numbering from
		// PlayerManager.CurrentSceneId.
		PlayerDataMgr.Instance.SceneAddtiveDis(1);
		CellSceneMgr.Instance.StartSceneCalc(1);
		FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Desert);
	}
	public void TestChooseCity()
	{
		PlayerManager.CurrentSceneId=1;
		CellSceneMgr.Instance.EnableCityScene();
		CellMgr.Instance.createStartRoad();
		GameOver.Instance.PlayGame();
		StartCoroutine("DelayToDisAbleMap");
		PlayerDataMgr.Instance.SceneAddtiveDis(0);
		CellSceneMgr.Instance.StartSceneCalc(0);
		SoundManager.Instance.PlayBackMusic(BackMusicType.WesternTown);
		FogAndSkyMgr.Instance.SetColor(SkyAndFogType.City);
	}
	public void TestChooseIceland()
	{
		if(!PlayerDataMgr.Instance.CheckIfSceneUnlocked(3)){
			MapUnlock.Instance.ShowUnlockSceneItem(3);
			return;
		}
		PlayerManager.CurrentSceneId=3;
		CellSceneMgr.Instance.EnableIcelandScene();
		CellMgr.Instance.createStartRoad();
		GameOver.Instance.PlayGame();
		StartCoroutine("DelayToDisAbleMap");
		SoundManager.Instance.PlayBackMusic(BackMusicType.Iceland);
		PlayerDataMgr.Instance.SceneAddtiveDis(2);
		CellSceneMgr.Instance.StartSceneCalc(2);
		FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Ice);
	}


	#region EventCallBack
	public void ShowOutLine1()
	{
		// Map 1 has no lock check, so its outline is always shown.
		Outline[0].SetActive(true);
		Outline[1].SetActive(false);
		Outline[2].SetActive(false);
		Outline[3].SetActive(false);
		// The selected map's item is drawn at 0.85 scale and the others at 0.8.
		SceneItemObj[0].transform.localScale=Vector3.one*0.85f;
		SceneItemObj[1].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[2].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[3].transform.localScale=Vector3.one*0.8f;
		CurrentSelectMapId=1;
		FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Gemetery);
		MiniMapSelect.Instance.StartID=0;
		CellSceneMgr.Instance.EnableChinaScene();
	}

	public void ShowOutLine2()
	{
		// For a locked map the selection and preview still move here, but the outline is hidden
		// and the unlock dialog opens, so UnlockCurrentSelected can buy this map.
		if(!CheckUnlockTerm(1)){
			Outline[1].SetActive(false);
			ShowUnlockNtf();
		}
		else{
			Outline[1].SetActive(true);
		}
		Outline[0].SetActive(false);
		Outline[2].SetActive(false);
		Outline[3].SetActive(false);
		SceneItemObj[0].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[1].transform.localScale=Vector3.one*0.85f;
		SceneItemObj[2].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[3].transform.localScale=Vector3.one*0.8f;
		CurrentSelectMapId=2;
		PlayerManager.CurrentSceneId=1;
		CellSceneMgr.Instance.EnableCityScene();
		FogAndSkyMgr.Instance.SetColor(SkyAndFogType.City);
		MiniMapSelect.Instance.StartID=0;
	}
	public void ShowOutLine3()
	{
		if(!CheckUnlockTerm(2)){
			Outline[2].SetActive(false);
			ShowUnlockNtf();
		}
		else{
			Outline[2].SetActive(true);
		}
		Outline[0].SetActive(false);
		Outline[1].SetActive(false);
		Outline[3].SetActive(false);
		SceneItemObj[0].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[1].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[2].transform.localScale=Vector3.one*0.85f;
		SceneItemObj[3].transform.localScale=Vector3.one*0.8f;
		CurrentSelectMapId=3;
		PlayerManager.CurrentSceneId=2;
		CellSceneMgr.Instance.EnableDesertScene();
		FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Desert);
		MiniMapSelect.Instance.StartID=0;
	}
	public void ShowOutLine4()
	{
		if(!CheckUnlockTerm(3)){
			Outline[3].SetActive(false);
			ShowUnlockNtf();
		}
		else{
			Outline[3].SetActive(true);
		}
		Outline[0].SetActive(false);
		Outline[1].SetActive(false);
		Outline[2].SetActive(false);
		SceneItemObj[0].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[1].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[2].transform.localScale=Vector3.one*0.8f;
		SceneItemObj[3].transform.localScale=Vector3.one*0.85f;
		CurrentSelectMapId=4;
		PlayerManager.CurrentSceneId=3;
		CellSceneMgr.Instance.EnableIcelandScene();
		FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Ice);
		MiniMapSelect.Instance.StartID=0;
	}
	public void EnterIntoMiniMap()
	{
		// Map number minus one gives the key index; map 1 checks Scene0Lock, which Start sets.
		if(!IsSceneUnLocked(CurrentSelectMapId-1)){
			NtfMgr.Instance.ShowNtf("您尚未解锁该场景"+CurrentSelectMapId.ToString(),NtfSize.min,1,NtfLabelColorType.White);
			return ;
		}
		// Advances the tutorial only while it waits at the scene-choice step, so ordinary visits
		// leave tutorial state unchanged.
		if(TutorialMgr.Instance.IsTutorial && TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.ChooseScene){
			HideTutorialSceneSelect();
			TutorialMgr.Instance.NextStep();
		}
		Debug.LogError("curr Selected Map Id ==============="+CurrentSelectMapId);
		MiniMapSelect.Instance.ShowMiniMap();
		DisableMap();
	}
	public void Back()
	{
		DisableMap();
		FunctionMgr.Instance.ShowFunctionNew();
		MainMenu.Instance.ZombieShowObj.SetActive(true);
		MainMenu.Instance.CGandTiaozhanBtnObj.SetActive(true);
		MainMenu.IsSceneSelect=false;
		MainMenu.Instance.BackMapSelect();
	}
	#endregion
	#region Tutorial
	public void ShowTutorialSceneSelect()
	{
		TutorialSceneObj.SetActive(true);
	}
	public void HideTutorialSceneSelect()
	{
		TutorialSceneObj.SetActive(false);
	}
	#endregion
	#region UnlockScene
	public void UnlockScene(int Id)
	{
		// Same numbering as CheckUnlockTerm: UnlockScene(4) writes Scene3Lock, which unlocks
		// Iceland.
		string PreKey="Scene"+(Id-1).ToString()+"Lock";
		SPPrefs.SetInt(PreKey,1);
		// These two keys are not read anywhere in this class.
		string PreStarkey=Id.ToString() + "_1_State";
		SPPrefs.SetInt(PreStarkey,1);
		SPPrefs.SetString("MiniSelect","1");
		
	}
	#endregion
}
