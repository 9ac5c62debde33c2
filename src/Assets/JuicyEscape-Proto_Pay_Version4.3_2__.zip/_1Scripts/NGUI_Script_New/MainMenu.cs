/*
 * Runs the main menu's step-by-step flow into a run for three modes picked by _CurrentModel (CG,
 * TZ, WJ). Each call to ChuangGuan, Tiaozhan or Wujin advances one page. Shared static flags
 * decide which page comes next, and the Back methods clear them to step backwards. The last step
 * checks hearts and starts the WiatForHeartReduce coroutine, which hides the menu, configures the
 * scene from CurrentSelectSceneType and starts play. Two further components forward bottom and top
 * button clicks to other managers and refresh the gold, gem and heart labels.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	public GameObject MainMenuRootObj;
	/// <summary>
	/// The page flags are static, so they are shared by every MainMenu and survive between runs.
	/// They are cleared in WiatForHeartReduce and in the Back methods. IsSceneSelect is read only
	/// by the CG path, and IsDispalyMapSelect only by the TZ path.
	/// </summary>
	public static bool IsDispalyMapSelect;
	public static bool IsDisplayRolePet;
	public static bool IsDisplayProp;
	public static bool IsSceneSelect;
	public static bool IsMapSelect;
	public static bool IsDisPlayRank;
	public UnlockSceneType CurrentSelectSceneType;
	public int UseJewelCount;
	public UIButton StartGameButton;
	/// <summary>
	/// Guards the final start step against a second press while WiatForHeartReduce runs. The
	/// coroutine sets it at its start and clears it near its end, and ActiveMainMenu also clears
	/// it.
	/// </summary>
	private bool HasClickPlay;
	[SerializeField] private Transform StartBtnParent;
	[SerializeField] private GameObject tempStartBtn;
	public TweenTransform TtHeartTween;
	public GameObject TTRoleUpgrade;
	public TweenPosition ModeTween;
	public GameObject SwitchBtn;
	public UIButton BackBtn;
	public GameObject FPageBtn_P;
	public GameObject SFPageBtn_P_TZ;
	public GameObject SFPageBtn_P_CG;
	/// <summary>
	/// Page code used by BtnMsgBack: 0 home, 1 mode or map select, 2 role/pet, 3 props, 4 start
	/// pressed.
	/// </summary>
	[SerializeField] public int CurrentPageIndex;
	public GameObject TTCgBtnP_1;
	public GameObject TTCgBtnP_2;
	public GameObject ZombieShowObj;
	public GameObject CGandTiaozhanBtnObj;
	public GameObject BtnCgNextSpr;
	public GameObject BtnCgStartSpr;
	public GameObject BtnWjNextSpr;
	public GameObject BtnWjStartSpr;
	public UISprite MailHint;
	public UISprite FriendHint;
	public static int PopWindId;
	/// <summary>
	/// Character of the previous run, compared in WiatForHeartReduce to count repeated use. Because
	/// it starts as Normal, a first run with Normal already counts as a repeat.
	/// </summary>
	private Characters LastCharacter=Characters.Normal;
	public GameMode _CurrentModel=GameMode.CG;

	/// <summary>
	/// Assigned in Start rather than Awake, so it stays null until this component's Start has run.
	/// </summary>
	public static MainMenu Instance=null;
	#region Interface
	public void AttachStartBtnForTutorial()
	{
		// Clones the real start button under StartBtnParent for the tutorial, offset 6.47 units
		// along x; the Pt2 variant below places the clone at the parent's origin instead.
		tempStartBtn=Instantiate(StartGameButton.gameObject) as GameObject;
		tempStartBtn.transform.parent=StartBtnParent;
		tempStartBtn.transform.localScale=Vector3.one;
		tempStartBtn.transform.localPosition=Vector3.zero+new Vector3(6.47f, 0, 0);
		
		// Turning the parent off and on re-runs OnDisable/OnEnable on it and its children,
		// including the new clone.
		StartBtnParent.gameObject.SetActive(false);
		StartBtnParent.gameObject.SetActive(true);

		// Both tutorial variants move the parent to TTCgBtnP_1's local position.
		StartBtnParent.transform.localPosition=TTCgBtnP_1.transform.localPosition;
	}
	
	public void AttachStartBtnForTutorialPt2()
	{
		// Each call replaces tempStartBtn, so DestroyTempStartBtn removes only the most recent
		// clone.
		tempStartBtn=Instantiate(StartGameButton.gameObject) as GameObject;
		tempStartBtn.transform.parent=StartBtnParent;
		tempStartBtn.transform.localScale=Vector3.one;
		tempStartBtn.transform.localPosition=Vector3.zero;
		
		StartBtnParent.gameObject.SetActive(false);
		StartBtnParent.gameObject.SetActive(true);
		
		StartBtnParent.transform.localPosition=TTCgBtnP_1.transform.localPosition;
	}
	
	
	public void HideHeart()
	{
		TtHeartTween.transform.parent.gameObject.SetActive(false);
	}
	
	
	public void DestroyTempStartBtn()
	{
		if(tempStartBtn)
		{
			// The clone is destroyed after a 0.1 second delay rather than immediately.
			DestroyObject(tempStartBtn,0.1f);
		}
	}
	#endregion
	void Start () 
	{	
		Instance = this;
		HasClickPlay = false;
		CurrentPageIndex = 0;
		// Upgrade, mail and friend hints start hidden each time the menu starts.
		TTRoleUpgrade.SetActive(false);
		MailHint.gameObject.SetActive(false);
		FriendHint.gameObject.SetActive(false);
	}            	
	
	// Display role select page
	public void ShowroleSelect()
	{	
		// Jumps directly to the role/pet page for CG, resetting the CG button to its Next sprite.
		CurrentPageIndex=2;
		
		SFPageBtn_P_CG.SetActive(true);
		SFPageBtn_P_TZ.SetActive(false);
		FPageBtn_P.SetActive(false);
		
		BtnCgNextSpr.SetActive(true);
		BtnCgStartSpr.SetActive(false);
		
		if(TutorialMgr.Instance.IsTutorial)
		{
		}
		
		RankMgr.Instance.CloseRankNewUI();
		RolePetMgr.Instance.OpenRolePetUI();
		IsDisplayRolePet=true;
	}
	
	//channel gate model page
	public void ChuangGuan()
	{	
		// In CG, successive presses go map select, then props, then start. The first branch also
		// sets IsDisplayRolePet, so the role/pet branch is skipped. Example: press 1 shows the
		// map; press 2 sees IsSceneSelect and IsDisplayRolePet true and IsDisplayProp false, so it
		// opens props; press 3 starts the run.
		if(!IsSceneSelect){	
			Debug.LogError("111111111111111111111111");			
			BtnCgNextSpr.SetActive(true);
			BtnCgStartSpr.SetActive(false);
			
			MapSelect.Instance.ShowMapSelect();

			CurrentPageIndex=2;
			SFPageBtn_P_CG.SetActive(true);
			SFPageBtn_P_TZ.SetActive(false);
			FPageBtn_P.SetActive(false);
			CGandTiaozhanBtnObj.SetActive(false);
			ZombieShowObj.SetActive(false);
			
			if(TutorialMgr.Instance.IsTutorial)
			{
				TutorialMgr.Instance.NextStep();
			}
			RankMgr.Instance.CloseRankNewUI();
			IsDisplayRolePet=true;
			
			IsSceneSelect=true;
		}
		else if(!IsDisplayRolePet)
		{	
			Debug.LogError("22222222222222222222222221");
			CurrentPageIndex=2;
			SFPageBtn_P_CG.SetActive(true);
			SFPageBtn_P_TZ.SetActive(false);
			FPageBtn_P.SetActive(false);


			BtnCgNextSpr.SetActive(true);
			BtnCgStartSpr.SetActive(false);
			
			if(TutorialMgr.Instance.IsTutorial)
			{
				TutorialMgr.Instance.NextStep();
			}
			RankMgr.Instance.CloseRankNewUI();
			RolePetMgr.Instance.OpenRolePetUI();
			IsDisplayRolePet=true;
		}
		else if(!IsDisplayProp)
		{	

			Debug.LogError("333333333333333333333333");
			BtnCgNextSpr.SetActive(false);
			BtnCgStartSpr.SetActive(true);
			
			FPageBtn_P.SetActive(false);
			
			if(TutorialMgr.Instance.IsTutorial)
			{
				TutorialMgr.Instance.NextStep();			
			}
			// Random.Range(1,10) yields 1 to 9, so a result of 1 (values 1, 4, 7) has a 3 in 9
			// chance of trying the character intro; otherwise the pet intro is tried.
			int temp=Random.Range(1,10)%3;
			if(temp==1)
			{
				// If an intro is shown, the method returns before IsDisplayProp is set, so the
				// next press runs this branch again.
				if(introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character))
					return;
			}
			else
			{
				if(introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet))
					return;
			}
			RankMgr.Instance.CloseRankNewUI();

			MapSelectMgr.Instance.CloseMapSelectUI();
			
			
			
			ChangleMgr.Instance.CloseChangleSelectUI();
			RolePetMgr.Instance.CloseRolePetUI();
			PropMgr.Instance.OpenPropUI();
			
			
			
			IsDisplayProp=true;
			CurrentPageIndex=3;
			
		}
		else
		{	
			SceneType type =SceneType.NONE;
			// The start point's local rotation is reset first so that the 180 degree turn used by
			// map 2 does not carry over to other maps.
			CellMgr.Instance.StartPt.localEulerAngles=new Vector3(0,0,0);
			
			// Maps 1 to 4 map to scene types. Any other id leaves type as NONE, which is still
			// passed to the loader.
			switch(MapSelect.CurrentSelectMapId)
			{
			case 1:type=SceneType.FOREST;
				break;
			case 2:type=SceneType.RESIDENTIAL;
				CellMgr.Instance.StartPt.eulerAngles=new Vector3(0, 180, 0);
				break;
			case 3:type=SceneType.MOUNT;
				break;
			case 4:type=SceneType.Iceland;
				break;
			}
			
			// The challenge sequence for the selected map key is loaded before the HasClickPlay
			// and heart checks, so it runs even when the start is refused.
			ReadNpcInfo.Instance.LoadChallengeFormSeq(type,MiniMapSelect.Instance.CurrentKeyCgNum);
		
			BtnCgNextSpr.SetActive(false);
			BtnCgStartSpr.SetActive(true);
			Debug.LogError("44444444444444444411111111111");
			if(HasClickPlay){return;}
			
			Debug.LogError("444444444444444444222222222222222222");
			// A stored InfinitPlay value of 1 lets the run start with zero hearts.
			int isHasInfinitPlay=SPPrefs.GetInt("InfinitPlay",0);
			
			if(PlayerDataMgr.PlayerHearts>0||isHasInfinitPlay==1)
			{
				// Only WastelandSurvivor gets random starting tools. For other characters the list
				// is emptied, and the coroutine shows that list only for WastelandSurvivor.
				if(PlayerManager.Instance.CurrentPlayer==Characters.WastelandSurvivor)
				{
					PropMgr.Instance.RandomGiveTool();
				}
				else
					PropMgr.Instance.RandomStToolsList.Clear();
				
				PlayerDataMgr.Instance.IsStartGame=true;
				ChallengeTaskMgr.Instance.ResetChallengeTaskData();
				// Replays the tutorial when level 1-1 is started and the Tutorial preference is 1.
				if(MiniMapSelect.Instance.CurrentKeyCgNum=="1-1"&&SPPrefs.GetInt("Tutorial", 0)==1)
				{
					TutorialMgr.Instance.TutorialAgain();
				}
				// The coroutine is started by its string name, so renaming WiatForHeartReduce
				// needs this string changed too.
				StartCoroutine("WiatForHeartReduce");
			}
			else
			{
				// Random.Range(0,100) yields 0 to 99. Even values open the heart purchase screen
				// and odd values open gift 1, about half each.
				int temp = Random.Range(0,100)%2;
				if(temp == 0)
				{PurchanseHeart.Instance.ShowPurchaseUI();}
				else
				{Gift.Instance.ShowGift(1,false); }
			}
			
			// Page 4 and the daily count are applied whether or not the run actually started.
			CurrentPageIndex=4;

		
			PlayerDataMgr.Instance.AddDayCgCnt(1);
		}
	}
	
	// wu jin dao  ju ji sai	
	public void Wujin()
	{	
		// In WJ, the first press opens the rank page and sets IsDisPlayRank; later branches depend
		// on IsDisplayRolePet and IsDisplayProp.
		if(!IsDisplayRolePet)
		{	
			Debug.LogError("11111111111111111111111111111");
			BtnWjNextSpr.SetActive(true);
			BtnWjStartSpr.SetActive(false);

			CurrentPageIndex=2;
			
			SFPageBtn_P_CG.SetActive(false);
			SFPageBtn_P_TZ.SetActive(true);
			FPageBtn_P.SetActive(false);
			
			FunctionMgr.Instance.HideFunctionNew();
			
			ChangleMgr.Instance.CloseChangleSelectUI();
			
			RankMgr.Instance.OpenRankNewUI();
			
			CGandTiaozhanBtnObj.SetActive(false);
			ZombieShowObj.SetActive(false);
			
			IsDisPlayRank=true;
			if(TutorialMgr.Instance.IsTutorial)
			{
				TutorialMgr.Instance.SetStep(TutorialMgr.TutorialState.Rank);
			}
		}
		else if(!IsDisplayProp)
		{	
			BtnWjNextSpr.SetActive(false);
			BtnWjStartSpr.SetActive(true);
			
			SFPageBtn_P_CG.SetActive(false);
			SFPageBtn_P_TZ.SetActive(true);
			FPageBtn_P.SetActive(false);
			
			if(TutorialMgr.Instance.IsTutorial)
			{
				TutorialMgr.Instance.NextStep();
			}
			
			// Over 1 to 9, %3 gives 1 for 1, 4, 7 (character intro), 2 for 2, 5, 8 (pet intro) and
			// 0 for 3, 6, 9. A 0 opens a random gift and returns before the props page.
			int temp=Random.Range(1,10)%3;
			if(temp==1)
			{
				if(introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character))
					return;
			}
			else if(temp==2)
			{
				if(introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet))
					return;
			}
			else
			{
				Gift.Instance.OpenRandomGiftUI(false);
				return;
			}
			
			RankMgr.Instance.CloseRankNewUI();
			
			MapSelectMgr.Instance.CloseMapSelectUI();
			
			ChangleMgr.Instance.CloseChangleSelectUI();
			RolePetMgr.Instance.CloseRolePetUI();
			PropMgr.Instance.OpenPropUI();
			
			
			
			IsDisplayProp=true;
			CurrentPageIndex=3;
		}
		else
		{	
			BtnWjNextSpr.SetActive(false);
			BtnWjStartSpr.SetActive(true);
			
			// Labels are refreshed before the HasClickPlay check, so they update even on a
			// repeated press.
			MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
			if(HasClickPlay){return;}
			int isHasInfinitPlay=SPPrefs.GetInt("InfinitPlay",0);
			if(PlayerDataMgr.PlayerHearts>0||isHasInfinitPlay==1)
			{
				if(PlayerManager.Instance.CurrentPlayer==Characters.WastelandSurvivor)
				{
					PropMgr.Instance.RandomGiveTool();
				}
				else
					PropMgr.Instance.RandomStToolsList.Clear();
				
				PlayerDataMgr.Instance.IsStartGame=true;
				StartCoroutine("WiatForHeartReduce");
			}
			else
			{
				int temp = Random.Range(0,100)%2;
				if(temp == 0)
				{PurchanseHeart.Instance.ShowPurchaseUI();}
				else
				{Gift.Instance.ShowGift(1,false); }
			}
			
			CurrentPageIndex=4;
			PlayerDataMgr.Instance.AddDayTzCnt(1);
		}
	}
	
	public void Tiaozhan()
	{	
		// In TZ, the first press opens the challenge mode page; role/pet, props and start follow
		// on later presses.
		if(!IsDispalyMapSelect)
		{		
			CurrentPageIndex=1;
			SFPageBtn_P_CG.SetActive(false);
			SFPageBtn_P_TZ.SetActive(true);
			FPageBtn_P.SetActive(false);
			
			FunctionMgr.Instance.HideFunctionNew();
			ChangleMgr.Instance.ShowChangleModeUI();

			CGandTiaozhanBtnObj.SetActive(false);
			ZombieShowObj.SetActive(false);
			
			IsDispalyMapSelect=true;
			
		}
		else if(!IsDisplayRolePet)
		{
			// The 500 gold entry fee is only checked here. It is actually spent at the final step
			// through Spend, whose false result stops the start.
			if(PlayerDataMgr.GoldNum < 500)
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("金币");
				return;
			}
			CurrentPageIndex=2;
			
			SFPageBtn_P_CG.SetActive(false);
			SFPageBtn_P_TZ.SetActive(true);
			FPageBtn_P.SetActive(false);
			
			RankMgr.Instance.CloseRankNewUI();
			ChangleMgr.Instance.CloseChangleSelectUI();
			RolePetMgr.Instance.OpenRolePetUI();
			IsDisplayRolePet=true;
		}
		else if(!IsDisplayProp)
		{	
			SFPageBtn_P_CG.SetActive(false);
			SFPageBtn_P_TZ.SetActive(true);
			FPageBtn_P.SetActive(false);
			
			if(TutorialMgr.Instance.IsTutorial)
			{
				TutorialMgr.Instance.NextStep();
			}
			
			// %2 over 1 to 9 gives 1 for five values (character intro) and 0 for four (pet intro).
			int temp=Random.Range(1,10)%2;
			if(temp==1)
			{
				if(introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character))
					return;
			}
			else
			{
				if(introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet))
					return;
			}
			
			RankMgr.Instance.CloseRankNewUI();
			
			MapSelectMgr.Instance.CloseMapSelectUI();
			
			ChangleMgr.Instance.CloseChangleSelectUI();
			RolePetMgr.Instance.CloseRolePetUI();
			PropMgr.Instance.OpenPropUI();
			
			
			
			IsDisplayProp=true;
			CurrentPageIndex=3;
			
		}
		else
		{	
			
			if(HasClickPlay){return;}
			
			int isHasInfinitPlay=SPPrefs.GetInt("InfinitPlay",0);
			if(PlayerDataMgr.PlayerHearts>0||isHasInfinitPlay==1)
			{
				// Gold is spent only after the heart check passes, and the labels are refreshed
				// right after so the new total shows.
				if(!PlayerDataMgr.Instance.Spend(Datatype.Gold,500))
				{
					PropMgr.Instance.ShowGoldNtf("您的金币不够挑战入场数量！\n请到商店购买！");
					return;
				}
				
				MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
				
				if(PlayerManager.Instance.CurrentPlayer==Characters.WastelandSurvivor)
				{
					PropMgr.Instance.RandomGiveTool();
				}
				else
					PropMgr.Instance.RandomStToolsList.Clear();
				
				PlayerDataMgr.Instance.IsStartGame=true;
				StartCoroutine("WiatForHeartReduce");
			}
			else
			{
				int temp = Random.Range(0,100)%2;
				if(temp == 0)
				{PurchanseHeart.Instance.ShowPurchaseUI();}
				else
				{Gift.Instance.ShowGift(1,false); }
			}
			
			CurrentPageIndex=4;
			PlayerDataMgr.Instance.AddDayTzCnt(1);
		}
	}
	
	/// <summary>
	/// Resets NpcLoadMgrMD distances and advances the current mode by one step. CG and WJ also
	/// reset CellMgr and force the Graveyard scene; TZ keeps whatever CurrentSelectSceneType
	/// already holds.
	/// </summary>
	public void StartGame()
	{	
		NpcLoadMgrMD .PropDis = 0;
		NpcLoadMgrMD .BloodDis =0;
		if(_CurrentModel == GameMode.CG)
		{	
			CellMgr.Instance .ResetCellMgr ();
			MainMenu.Instance.CurrentSelectSceneType = UnlockSceneType.Graveyard;
			ChuangGuan();
		}
		else if(_CurrentModel == GameMode.TZ)
		{	Tiaozhan();
		}
		else if(_CurrentModel == GameMode.WJ)
		{	
			CellMgr.Instance .ResetCellMgr ();			
			MainMenu.Instance.CurrentSelectSceneType = UnlockSceneType.Graveyard;
			Wujin();
		}
	}
	

	/// <summary>
	/// Each InterInto method sets the mode before StartGame reads it, so the mode must be set
	/// first.
	/// </summary>
	public void InterIntoTZ()
	{
		_CurrentModel=GameMode.TZ;	
		StartGame();
	}
	public void InterIntoWj()
	{	
		_CurrentModel=GameMode.WJ;	
		StartGame();
	}
	public void InterIntoCG()
	{
		_CurrentModel=GameMode.CG;	
		StartGame();
	}
	

	/// <summary>
	/// The order matters here. HasClickPlay is set first to block re-entry, and the UI camera is
	/// disabled while the heart animation plays for 1.5 seconds. After that the page flags are
	/// cleared, the menu and panels are hidden, and the scene is configured before play begins.
	/// </summary>
	IEnumerator WiatForHeartReduce()
	{	
		PlayerDataMgr.Instance.ResetSingleData();
		PlayerSideMoveBash.Instance.Side=0;
		HasClickPlay=true;
		TweenCam.Instance ._uicam .enabled =false ;
		Gift.Instance.ShowHeartReduce();
		PlayerSideMoveBash.Instance.InitVolicity();
		UILT.Instance.InitEnergeNum(); //重置能量条
		yield return new WaitForSeconds(1.5f);
		IsDispalyMapSelect =false;
		IsDisplayRolePet = false;
		IsDisplayProp =false;
		DisAbleMianMenu();
		
		RankMgr.Instance.CloseRankNewUI();
		RolePetMgr.Instance.CloseRolePetUI();
		PropMgr.Instance.ClosePropUI();
		if(AiYouXiMoreMgr.Instance){AiYouXiMoreMgr.Instance.ButtonMgr.SetActive (false); }  //关闭爱游戏more
				
		// City, Desert and Iceland pass index 0, 1 and 2 to SceneAddtiveDis and StartSceneCalc.
		// Graveyard calls neither, and any other value configures no scene.
		switch (CurrentSelectSceneType)
		{
		case UnlockSceneType.Graveyard:
			PlayerManager.CurrentSceneId=0;
			CellSceneMgr.Instance.EnableChinaScene();
			SoundManager.Instance.PlayBackMusic(BackMusicType.ChineseStyle);
			FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Gemetery);
			break;
		case UnlockSceneType.City:
			PlayerManager.CurrentSceneId=1;
			CellSceneMgr.Instance.EnableCityScene();
			PlayerDataMgr.Instance.SceneAddtiveDis(0);
			CellSceneMgr.Instance.StartSceneCalc(0);
			SoundManager.Instance.PlayBackMusic(BackMusicType.WesternTown);
			FogAndSkyMgr.Instance.SetColor(SkyAndFogType.City);
			break;
		case UnlockSceneType.Desert:
			PlayerManager.CurrentSceneId=2;
			CellSceneMgr.Instance.EnableDesertScene();
			SoundManager.Instance.PlayBackMusic(BackMusicType.DeadlyDesert);
			PlayerDataMgr.Instance.SceneAddtiveDis(1);
			CellSceneMgr.Instance.StartSceneCalc(1);
			FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Desert);
			break;
		case UnlockSceneType.Iceland:
			PlayerManager.CurrentSceneId=3;
			CellSceneMgr.Instance.EnableIcelandScene();
			SoundManager.Instance.PlayBackMusic(BackMusicType.Iceland);
			PlayerDataMgr.Instance.SceneAddtiveDis(2);
			CellSceneMgr.Instance.StartSceneCalc(2);
			FogAndSkyMgr.Instance.SetColor(SkyAndFogType.Ice);
			break;
		}
		
		// Counts consecutive runs with the same character; a change only records the new
		// character.
		if(PlayerManager.Instance.CurrentPlayer == LastCharacter)
		{
			introduceMgr.Instance.LowCharacterUseCnt++;
		}
		else{LastCharacter=PlayerManager.Instance.CurrentPlayer;}
		
		
		
		// Clears the stored lastSceneSpend value to 0 before the road is built and play starts.
		SPPrefs.SetInt("lastSceneSpend",0);
		CellMgr.Instance .createStartRoad ();
		GameOver.Instance.PlayGame();		
		// HasClickPlay is cleared before the extra wait, so the menu accepts a start again while
		// the tool gift is pending.
		HasClickPlay=false;
		TweenCam.Instance ._uicam .enabled =true ;
		if(AiYouXiMoreMgr.Instance){ AiYouXiMoreMgr.Instance .DisActiveAYXM(); }
		
		if(PlayerManager.Instance.CurrentPlayer==Characters.WastelandSurvivor)
		{
			// WastelandSurvivor waits one more second, then sees the tools that RandomGiveTool put
			// in RandomStToolsList.
			yield return new WaitForSeconds(1);
			STRandomGiveTool.Instance.ShowGift(PropMgr.Instance.RandomStToolsList);
		}
		UICameraController.Instance .ActiveUICamera ();
		ChallengeTaskMgr.IsFirstUse =true;
		
		
	}
	
	
	
	/// <summary>
	/// Returns to the home page for the current mode. In TZ it acts only while IsDispalyMapSelect
	/// is set. The CG and WJ branches also clear IsSceneSelect and IsDisplayRolePet but leave
	/// IsDisplayProp as it is.
	/// </summary>
	public void BackHomeUI()
	{	
		if(_CurrentModel == GameMode.CG)
		{
			MapSelectMgr.Instance.CloseMapSelectUI();
			
			Instance.ActiveMainMenu ();
			if(AiYouXiMoreMgr.Instance){ AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true); }
			FunctionMgr.Instance.ShowFunctionNew();
			
			CurrentPageIndex=0;
			Time.timeScale=1;
			
			SFPageBtn_P_CG.SetActive(false);
			SFPageBtn_P_TZ.SetActive(false);
			FPageBtn_P.SetActive(true);
			IsSceneSelect =false ;
			IsDisplayRolePet =false ;
			
		}
		else if(_CurrentModel == GameMode.TZ)
		{	
			if(IsDispalyMapSelect)
			{	
				MapSelectMgr.Instance.CloseMapSelectUI();
				
				
				Instance.ActiveMainMenu ();
				if(AiYouXiMoreMgr.Instance){ AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true); }
				FunctionMgr.Instance.ShowFunctionNew();
				
				IsDispalyMapSelect =false;
				CurrentPageIndex=0;
				SFPageBtn_P_CG.SetActive(false);
				SFPageBtn_P_TZ.SetActive(false);
				FPageBtn_P.SetActive(true);
				Time.timeScale=1;
			}
		}
		else if(_CurrentModel == GameMode.WJ)
		{
			
			MapSelectMgr.Instance.CloseMapSelectUI();
			
			Instance.ActiveMainMenu ();
			if(AiYouXiMoreMgr.Instance){ AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true); }
			FunctionMgr.Instance.ShowFunctionNew();
			CurrentPageIndex=0;
			Time.timeScale=1;
			
			SFPageBtn_P_CG.SetActive(false);
			SFPageBtn_P_TZ.SetActive(false);
			FPageBtn_P.SetActive(true);
			
			IsSceneSelect =false ;
			IsDisplayRolePet =false ;
		}	
	}

	/// <summary>
	/// Steps back from role/pet: TZ returns to its mode page (1), while other modes go home through
	/// BackHomeUI.
	/// </summary>
	public void BackMapSelect()
	{	
		if(IsDisplayRolePet)
		{	
			RolePetMgr.Instance.CloseRolePetUI();
			
			if(_CurrentModel == GameMode.TZ)
			{
				ChangleMgr.Instance.ShowChangleModeUI();
				CurrentPageIndex=1;
			}
			else
			{
				Instance.BackHomeUI();
				CurrentPageIndex=0;
				Time.timeScale=1;
			}
			IsDisplayRolePet=false;
		}
	}
	
	
	/// <summary>
	/// Closes the rank page opened by the first WJ step and goes home.
	/// </summary>
	public void BackRank()
	{	
		if(IsDisPlayRank)
		{	
			RankMgr.Instance.CloseRankNewUI();
			
			Instance.BackHomeUI();
			CurrentPageIndex=0;
			Time.timeScale=1;
			IsDisPlayRank=false;
		}
	}
	
	
	
	/// <summary>
	/// Steps back from props to role/pet. Both the WJ and CG buttons are reset to Next because the
	/// mode is not checked; the time scale is reset even when the props page was not open.
	/// </summary>
	public void BackRolePetUI()
	{
		if(IsDisplayProp)
		{	
			PropMgr.Instance.DisablePropUI();
			
			RolePetMgr.Instance.OpenRolePetUI();
			
			
			IsDisplayProp=false;
			CurrentPageIndex=2;
			
			BtnWjNextSpr.SetActive(true);
			BtnWjStartSpr.SetActive(false);
			
			BtnCgNextSpr.SetActive(true);
			BtnCgStartSpr.SetActive(false);
		}
		Time.timeScale=1;
	}
	
	/// <summary>
	/// Hides the menu root and blocks exit while a run is starting; ActiveMainMenu reverses both.
	/// </summary>
	public void DisAbleMianMenu()
	{	
		MainMenuRootObj.SetActive(false);
		PlayerDataMgr.Instance.IsAllowExit=false;
	}
	public void ActiveMainMenu()
	{	
		MainMenuRootObj.SetActive(true);
		PlayerDataMgr.Instance.IsAllowExit=true;
		
		// Clearing HasClickPlay and IsSceneSelect here makes the next CG press begin again at map
		// select.
		HasClickPlay = false;
		
		BossHpUI.Instance.HideWarn();
		Time.timeScale=1;
		
		IsSceneSelect =false ;
	}
	
	/// <summary>
	/// Dispatches the back action by CurrentPageIndex. Pages 0 and 4 do nothing, and page 1 exits
	/// the challenge-mode UI in TZ or the map select UI otherwise.
	/// </summary>
	public void BtnMsgBack()
	{	
		
		if(_CurrentModel == GameMode.TZ)
		{
			switch(CurrentPageIndex)
			{	case 0:break;
			case 1:
					ChangleMgr.Instance.ExitChangleSelectUI();
					break;
			case 2:	
					RolePetMgr.Instance.ExitRolePetUI();
					break;
			case 3:	
					PropMgr.Instance.ClosePropUI();
					break;
			case 4:break;
			}
		}
		else
		{	
			switch(CurrentPageIndex)
			{	case 0:break;
			case 1:
					MapSelectMgr.Instance.ExitMapSelectUI();
					break;
			case 2:	
					RolePetMgr.Instance.ExitRolePetUI();
					break;
			case 3:	
					PropMgr.Instance.ClosePropUI();
					break;
			case 4:break;
			}
			
		}
		
		Time.timeScale=1;
	}
	
	//无尽大赛道具入口界面显示
	public void ShowTools()
	{	
		// Opens the props page directly, like the props branches above but without the intro roll
		// or a tutorial step.
		RankMgr.Instance.CloseRankNewUI();
		MapSelectMgr.Instance.CloseMapSelectUI();
		ChangleMgr.Instance.CloseChangleSelectUI();
		RolePetMgr.Instance.CloseRolePetUI();
		PropMgr.Instance.OpenPropUI();
		
		
		
		IsDisplayProp=true;
		CurrentPageIndex=3;
	}
	
	}

/// <summary>
/// Forwards bottom-bar clicks to the role, upgrade, pet and lottery managers. Instance is set in
/// Awake.
/// </summary>
public class MainMenuBottomButtonMgr:MonoBehaviour{
	public static MainMenuBottomButtonMgr Instance;
	
	private void Awake()
	{
		Instance=this;
	}
	
	public void OpenGiftUI(){
	}
	
	public void OpenRoleUI(){
		RoleUpgradePetMgr.Instance.OpenRoleUI();
	}
	
	public void OpenUpgradeUI(){
		RoleUpgradePetMgr.Instance.OpenUpgradeUI();
	}
	
	public void OpenPetUI(){
		RoleUpgradePetMgr.Instance.OpenPetUI();
	}
	
	public void OpenLotteryUI(){
		LotteryMgr.Instance.OpenLotteryUI();
	}
}
/// <summary>
/// Handles main menu button clicks and shows gold, gems and hearts from PlayerDataMgr in three
/// labels. Instance is set in Awake.
/// </summary>
public class MainMenuButtonEventMgr:MonoBehaviour{
	public static MainMenuButtonEventMgr Instance;
	[SerializeField] private UILabel goldLab;
	[SerializeField] private UILabel jewelLab;
	[SerializeField] private UILabel staminaLab;
		
	public GameObject NewerGiftBtn;
	public GameObject InfinitPlayBtn;

	private void Awake()
	{
		Instance=this;
	}
	
	public  void EnableGift()
	{
	}
	
	// Use this for initialization
	void Start(){
		// Missing labels are only logged; the refresh below still runs and reads them.
		if(!goldLab||!jewelLab||!staminaLab){
			Debug.LogError("GoldLab or JewelLab or Stamina is null!");
		}
		RefreshGoldJewelStaminaNo();
	}
	
	/// <summary>
	/// OnEnable runs before Start, so on first activation the labels are refreshed twice;
	/// afterwards they refresh on each re-enable.
	/// </summary>
	void OnEnable(){
		EnableGift();
		RefreshGoldJewelStaminaNo();
	}
	
	public void OpenGoldUI(){
		ShopMgr.Instance.OpenShopUI();
	}
	
	public void OpenJewelUI(){
		ShopMgr.Instance.OpenShopUI();
	}
	
	public void OpenGiftUI(){
		Gift.Instance.OpenGiftUI();
	}

	public void OpenToolsGift(){
		Gift.Instance.SHowToolGift();
	}
	public void OpenNewerGift(){
		Gift.Instance.ShowNewerGift();
	}
	public void OpenInfinitPlayGift(){
		Gift.Instance.ShowinfinitPlayGift();
	}
	
	public void OpenStaminalUI(){
		// Below 5 hearts the heart purchase screen opens. At 5 or more, the infinite-play offer
		// shows unless it is already owned, in which case a hearts-full notice appears.
		if(PlayerDataMgr.PlayerHearts<5)
		{
			int temp=0;
			if(temp==0)
			{PurchanseHeart.Instance.ShowPurchaseUI(); }
			else
			{
				NtfMgr.Instance.ShowNtf("您的体力不足！",NtfSize.min,2,NtfLabelColorType.OutLine);
				Gift.Instance.ShowinfinitPlayGift();
			}
		}
		else
		{
			if(!Gift.Instance.IsInfinitPlay)
			{
				Gift.Instance.ShowinfinitPlayGift();
			}
			else{
				PurchanseHeart.Instance.ShowHeartEnough();	
			}				
		
		}
	}
	
	public void OpenVIPUI(){
		VIPMgr.Instance.OpenVIPUI( false);
	}
	
	public void OpenRoleUI(){
		// The first-upgrade tutorial step runs when IsFirstUpgrade is still 0 and at least 20
		// zombies have been killed in total.
		if(SPPrefs.GetInt("IsFirstUpgrade",0)==0&&PlayerDataMgr.TotalZombieNum>=20)
		{
			TutorialMgr.Instance.TTUpgradeStep2();
		}
		RoleUpgradePetMgr.Instance.OpenRoleUI();
		RolePetHint.Instance.HideRoleHint();
	}
	
	public void OpenUpgradeUI(){
		RoleUpgradePetMgr.Instance.OpenUpgradeUI();
	}
	
	public void OpenPetUI(){
		RoleUpgradePetMgr.Instance.OpenPetUI();
		RolePetHint.Instance.HidePetHint();
	}
	
	public void OpenLotteryUI(){
		LotteryMgr.Instance.OpenLotteryUI();
	}
	
	public void RefreshGoldJewelStaminaNo(){
		goldLab.text=PlayerDataMgr.GoldNum.ToString();
		jewelLab.text=PlayerDataMgr.GemsNum.ToString();
		staminaLab.text=PlayerDataMgr.PlayerHearts.ToString();
	}

	public void OpenMail()
	{
		// Opens the mail tab whose new-mail hint is showing, checking system mail first, and falls
		// back to system mail when neither hint is shown.
		if(MailDataMgr.Instance.LeftNewsHintObj.activeSelf)
		{MailMgr.Instance.OpenSystemMailUI(); }
		else if(MailDataMgr.Instance.RightNewsHintObj.activeSelf)
		{
			MailMgr.Instance.OpenMyMailUI();
		}
		else
		{
			MailMgr.Instance.OpenSystemMailUI();
		}
	}

	public void OpenSetting()
	{
		Setting.Instance.ActiveSetting();
	}

	public void OpenPersonCardUI()
	{
		PersonalInfoMgr.Instance.OpenPersonalInfoUI();
	}
	

	public void OpenMyFriendUI()
	{
		FriendMgr.Instance.OpenMyFriendUI();
	}
}

/// <summary>
/// A top-bar variant that reads totals from ShopData instead of PlayerDataMgr and prefixes the
/// heart count with "x", so 3 shows as "x3". Instance is set in Awake.
/// </summary>
public class MainMenuTopButtonMgr : MonoBehaviour {
	
	public static MainMenuTopButtonMgr Instance;
	[SerializeField] private UILabel goldLab;
	[SerializeField] private UILabel jewelLab;
	[SerializeField] private UILabel staminaLab;
	private void Awake()
	{
		Instance=this;
	}
	
	// Use this for initialization
	void Start () {
		if(!goldLab||!jewelLab||!staminaLab){
			Debug.LogError("GoldLab or JewelLab or Stamina is null!");
		}
		RefreshGoldJewelStaminaNo();
	}
	
	public void OpenMail(){
		MailMgr.Instance.OpenSystemMailUI();
	}
	
	public void OpenGoldUI(){
		ShopMgr.Instance.OpenShopUI();
	}
	
	public void OpenJewelUI(){
		ShopMgr.Instance.OpenShopUI();
	}
	
	public void OpenStaminalUI(){
		Debug.LogError("被调用了！");
	}
	
	public void OpenSetting(){
		Setting.Instance.ActiveSetting();
	}
	
	public void OpenMeUI(){
		PersonalInfoMgr.Instance.OpenPersonalInfoUI();
	}
	
	public void RefreshGoldJewelStaminaNo(){
		goldLab.text=ShopData.Instance.GoldNo.ToString();
		jewelLab.text=ShopData.Instance.JewelNo.ToString();
		staminaLab.text="x"+ShopData.Instance.StaminaNo.ToString();
	}
	
	public void OpenMyFriendUI()
	{
		FriendMgr.Instance.OpenMyFriendUI();
	}
}
