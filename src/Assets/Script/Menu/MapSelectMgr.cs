/*
 * Manages the map-selection menu for four scenes at indices 0 to 3 (Graveyard, City, Desert,
 * Iceland), where every list and every cast to UnlockSceneType uses the same index. Opening the
 * menu refreshes prices and icons, then selects the highest unlocked scene. Choosing a locked
 * scene either starts a payment, when the scene before it is active, or shows a popup with no
 * unlock button. A successful payment comes back through UnlockLevelSucceed, which relies on
 * needUnlockLevel having been set just before the payment began.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSelectMgr : MonoBehaviour {
	public static MapSelectMgr Instance;

	[SerializeField]private List<UIButton> selectButtonList      = new List<UIButton>();
	[SerializeField]private List<UILabel>  selectLabList         = new List<UILabel>();
	[SerializeField]private List<GameObject>  jewelList          = new List<GameObject>(); 
	[SerializeField]private List<GameObject>  moneyList          = new List<GameObject>();
	[SerializeField]private List<GameObject>  maskList           = new List<GameObject>();

	[SerializeField]private GameObject rootObj;

	[SerializeField] private TweenScale ts;
	[SerializeField] private GameObject firstMask;
	[SerializeField] private UILabel unlockLab;
	[SerializeField] private UIButton unlockButton;
	[SerializeField] private UISlider mapSlider;
	[SerializeField] private UILabel infoLab;
	private EventDelegate unlockEventDel;
	[SerializeField]
	public SceneSelectNtf Sntf;
	[SerializeField]
	public UIPanel ScrollView;
    public GameObject TtFinger;
    public UIPanel TtSelectSceneItem;
    public UIDragScrollView TtDS;
	/// <summary>
	/// Callback for the popup tween; Start points it at delayCloseUnlockUI, and CloseUnlockUI
	/// attaches it so the popup and its mask are hidden only after the reverse animation finishes.
	/// </summary>
	private EventDelegate ed = new EventDelegate();

	/// <summary>
	/// One price label per lockable scene, indexed by scene minus one because changeState only
	/// labels scenes 1 to 3.
	/// </summary>
	private string[] priceArray            = {"解锁","解锁","解锁"};
	private string[] clickInfoArray        = {"系统默认出发点。",
												"1:起跑距离增加9000.\n2:警察、士兵、全新路障，华丽机器人捍卫小镇.",
												"1:起跑距离增加22000.\n2:土著矿工、陨石，遍地尸骸，霸气钢铁侠苍穹一现。",
												"1:起跑距离增加34000.\n2:锋利冰锥，巨形雪刺，人类武器升级，激光巨炮等你来战！"};
	private string[] selectInfoArray       = {"系统默认出发点。",
												"1:起跑距离增加9000.\n2:警察、士兵、全新路障，华丽机器人捍卫小镇.",
												"1:起跑距离增加22000.\n2:土著矿工、陨石，遍地尸骸，霸气钢铁侠苍穹一现。",
												"1:起跑距离增加34000.\n2:锋利冰锥，巨形雪刺，人类武器升级，激光巨炮等你来战！"};
	/// <summary>
	/// Scene index awaiting payment; SelectCity, SelectDesert or SelectIceland set it right before
	/// StartPay, and UnlockLevelSucceed reads it back.
	/// </summary>
	private int needUnlockLevel;
	



	private void Awake(){
		Instance = this;
	}

		
	private void Start () {

		ed.target = this;
		ed.methodName = "delayCloseUnlockUI";

		SelectGraveyard ();
		InfoCheckOne ();
        
	}

	public void OnDefaultSceneEnable () {
		int unlockSceneType = 0;
		// Every index is checked and later matches overwrite earlier ones, so the highest unlocked
		// index wins; with scenes 0, 1 and 2 unlocked, unlockSceneType ends at 2 and the Desert
		// branch sets the slider to 0.5.
		for (int i = 0; i <= 3; i++) {
			if (PlayerDataMgr.Instance.CheckIfSceneUnlocked (i))  {
				unlockSceneType = i;
			} 
		}
		Debug.LogError ("LastUnlock---------------------||" + unlockSceneType);
		switch (unlockSceneType) {
			case 0:
			{
					SelectGraveyard ();
					InfoCheckOne ();
					mapSlider.value = 0;
					break;
				}
			case 1:
			{
					SelectCity ();
					InfoCheckTwo ();
					mapSlider.value = 0;
					break;
				}
			case 2:
			{
					SelectDesert ();
					InfoCheckThree ();
					mapSlider.value = 0.5f;
					break;
				}
			case 3:
			{
					SelectIceland ();
					InfoCheckFour ();
					mapSlider.value = 1;
					break;
				}
			}
		Debug.LogError("LastUnlock = " + unlockSceneType);
		ScrollView.GetComponent<UIScrollView>().enabled = true;
	}

	/*
	 * 1:根据场景解锁情况显示各场景解锁后显示的文字内容
	 */ 
	public void InfoCheckOne () {
		if (PlayerDataMgr.Instance.GetSceneActiveState (UnlockSceneType.Graveyard)) {
			infoLab.text = selectInfoArray [0];
		} else {
			infoLab.text = clickInfoArray [0];
		}
		// After this, only this scene's mask is visible.
		closeAllMask();
		maskList[0].SetActive(true);
	}

	public void InfoCheckTwo () {
		// During the tutorial the info text and mask for scenes 1 to 3 stay unchanged;
		// InfoCheckOne is the only one that ignores the tutorial flag.
		if (TutorialMgr.Instance.IsTutorial) {
			return;
		}
		if (PlayerDataMgr.Instance.GetSceneActiveState (UnlockSceneType.City)) {
			infoLab.text = selectInfoArray [1];
		} else {
			infoLab.text = clickInfoArray [1];
		}
		closeAllMask();
		maskList[1].SetActive(true);
	}

	public void InfoCheckThree () {
		if (TutorialMgr.Instance.IsTutorial) {
			return;
		}
		if (PlayerDataMgr.Instance.GetSceneActiveState (UnlockSceneType.Desert)) {
			infoLab.text = selectInfoArray [2];
		} else {
			infoLab.text = clickInfoArray [2];
		}
		closeAllMask();
		maskList[2].SetActive(true);
	}

	public void InfoCheckFour () {
		if (TutorialMgr.Instance.IsTutorial) {
			return;
		}
		if (PlayerDataMgr.Instance.GetSceneActiveState (UnlockSceneType.Iceland)) {
			infoLab.text = selectInfoArray [3];
		} else {
			infoLab.text = clickInfoArray [3];
		}
		closeAllMask();
		maskList[3].SetActive(true);
	}
	/*
	 * 2:基础界面操作函数
	 */ 
	public void OpenMapSelectUI(){
		MainMenu.IsDispalyMapSelect = true;
		rootObj.gameObject.SetActive (true);
		// Reset here, then OnDefaultSceneEnable moves the slider to the position of the highest
		// unlocked scene.
		mapSlider.value = 0;
		changeState ();
		OnDefaultSceneEnable ();
	}
		
	public void CloseMapSelectUI(){
		rootObj.gameObject.SetActive (false);
	}

	public void ExitMapSelectUI(){
		rootObj.SetActive (false);
		MainMenu.Instance.BackHomeUI();
	}

	/*
	 * 3:解锁界面调用函数
	 * unlockContent::解锁情况描述
	 * unlockEd::事件方法对象
	 */ 
	public void OpenUnlocdUI(string unlockContent,EventDelegate unlockEd) {
		firstMask.SetActive (true);
		ts.gameObject.SetActive (true);
		unlockLab.text = unlockContent;
		// A null delegate means the popup is only a notice, so the unlock button is hidden;
		// otherwise its click list is cleared before adding so handlers from earlier popups do not
		// fire as well.
		if (unlockEd != null) {
			unlockButton.gameObject.SetActive(true);
			unlockButton.onClick.Clear ();
			unlockButton.onClick.Add (unlockEd);
		} else {
			unlockButton.gameObject.SetActive(false);
		}
		// Clearing here keeps a leftover close callback from hiding the popup when the opening
		// animation finishes.
		ts.onFinished.Clear ();
		ts.PlayForward ();
	}
	public void CloseUnlockUI() {
		ts.onFinished.Clear ();
		ts.onFinished.Add (ed);
		ts.PlayReverse ();
	}

	private void delayCloseUnlockUI() {
		ts.gameObject.SetActive (false);
		firstMask.SetActive (false);
	}

	/*
	 * 4：场景选择函数
	 */ 

	public void SelectGraveyard () {
		MainMenu.Instance.CurrentSelectSceneType        = UnlockSceneType.Graveyard;

		// defaultSelect redraws every active scene as unselected, then highlights the current one,
		// which is Graveyard from the line above.
		defaultSelect();
		selectLabList [0].text = "已选择";
		selectButtonList [0].normalSprite = "sjaj";

		CellSceneMgr.Instance.UnlockScene(0);
	}

	public void SelectCity () {
		if (TutorialMgr.Instance.IsTutorial) {
			return;
		}
		// Unlock rule: a scene is selectable once active, payable only when the scene before it is
		// active, and otherwise only a notice opens.
		if (PlayerDataMgr.Instance.GetSceneActiveState (UnlockSceneType.City)) {
			MainMenu.Instance.CurrentSelectSceneType        = UnlockSceneType.City;
			selectLabList [1].text            = "已选择";
			selectButtonList [1].normalSprite = "sjaj";
		} else if (PlayerDataMgr.Instance.GetSceneActiveState(UnlockSceneType.Graveyard)) {
			needUnlockLevel        = 1;
			unlockLevel();
		} else {			
			string unlockContent = "您上一个场景还未解锁，请先解锁上一场景！";
			unlockEventDel = null;
			OpenUnlocdUI (unlockContent, unlockEventDel);
		}
		// Runs on all three branches, so the labels are redrawn even when a payment or notice was
		// started instead of a selection.
		defaultSelect();
	}

	private void unlockLevel () {
		PayMgr.Instance.StartPay(ProductNameType.UnlockLevels);
	}
	/// <summary>
	/// 解锁关数支付成功调用方法
	/// </summary>
	public void UnlockLevelSucceed() {
		// Uses the index stored before StartPay; if none of the Select methods set needUnlockLevel
		// first, the index from an earlier attempt, or 0, is unlocked.
		this.unlockMethod(needUnlockLevel);
		CellSceneMgr.Instance.UnlockScene(needUnlockLevel);

		if (PanelMapHint.Instance) {
			PanelMapHint.Instance.DisplayNeedUnlockRoleSprite();;
		}
	}

	private void unlockMethod(object sceneNo) {
		// sceneNo must hold a boxed int, since it is unboxed to int before the enum cast; after
		// the scene is marked active, the popup closes and changeState redraws prices and icons.
		PlayerDataMgr.Instance.SetSceneActiveState ((UnlockSceneType)(int)sceneNo, 1);
		this.CloseUnlockUI ();
		changeState ();
	}

	public void SelectDesert () {
		if (TutorialMgr.Instance.IsTutorial) {
			return;
		}
		if (PlayerDataMgr.Instance.GetSceneActiveState (UnlockSceneType.Desert)) {
			MainMenu.Instance.CurrentSelectSceneType        = UnlockSceneType.Desert;
			selectLabList [2].text            = "已选择";
			selectButtonList [2].normalSprite = "sjaj";
		} else if (PlayerDataMgr.Instance.GetSceneActiveState(UnlockSceneType.City)) {
			needUnlockLevel        = 2;
			unlockLevel();
		} else {
			string unlockContent = "您上一个场景还未解锁，请先解锁上一场景！";
			unlockEventDel = null;
			OpenUnlocdUI (unlockContent, unlockEventDel);
		}
		defaultSelect();
	}

	public void SelectIceland () {
		if (TutorialMgr.Instance.IsTutorial) {
			return;
		}
		if (PlayerDataMgr.Instance.GetSceneActiveState (UnlockSceneType.Iceland)) {
			MainMenu.Instance.CurrentSelectSceneType        = UnlockSceneType.Iceland;
			selectLabList [3].text            = "已选择";
			selectButtonList [3].normalSprite = "sjaj";
		} else if (PlayerDataMgr.Instance.GetSceneActiveState(UnlockSceneType.Desert)) {
			needUnlockLevel        = 3;
			unlockLevel();
		} else {
			string unlockContent = "您上一个场景还未解锁，请先解锁上一场景！";
			unlockEventDel = null;
			OpenUnlocdUI (unlockContent, unlockEventDel);
		}
		defaultSelect();
	}

	private void defaultSelect () {
		// Loops by selectLabList.Count, so jewelList and selectButtonList need at least as many
		// entries; the jewel shows for active scenes except the first, and inactive scenes keep
		// whatever label changeState gave them.
		for (int i = 0; i < selectLabList.Count; i++) {
			if (PlayerDataMgr.Instance.GetSceneActiveState ((UnlockSceneType)i)) {
				selectLabList[i].text = "选择";
				selectButtonList[i].normalSprite = "sjaj1";
				if (i != 0) {
					jewelList[i].SetActive(true);
				} else {
					jewelList[i].SetActive(false);
				}
			}  else {
				jewelList[i].SetActive(false);
			}
		}
		// The current scene is highlighted last, so it overrides the plain select label set in the
		// loop.
		switch (MainMenu.Instance.CurrentSelectSceneType) {
			case UnlockSceneType.Graveyard: {
					selectLabList [0].text = "已选择";
					selectButtonList [0].normalSprite = "sjaj";
					break;
				}
			case UnlockSceneType.City: {
					selectLabList [1].text = "已选择";
					selectButtonList [1].normalSprite = "sjaj";
					break;
				}
			case UnlockSceneType.Desert: {
					selectLabList [2].text = "已选择";
					selectButtonList [2].normalSprite = "sjaj";
					break;
				}
			case UnlockSceneType.Iceland: {
					selectLabList [3].text = "已选择";
					selectButtonList [3].normalSprite = "sjaj";
					break;
				}
			}
	}

	/// <summary>
	/// 特殊场景中状态变化调用方法
	/// </summary>
	private void changeState () {
		// Starts at 1 because the first scene has no price; each later scene shows either the
		// jewel with the select label or the money icon with its price, and every button gets the
		// unselected sprite before the current scene is highlighted.
		for (int i = 1; i <= 3; i++) {
			if (PlayerDataMgr.Instance.GetSceneActiveState ((UnlockSceneType)i)) {
				selectLabList [i].text = "选择";
				jewelList[i].SetActive(true);
				moneyList[i].SetActive(false);
			} else {
				selectLabList [i].text = priceArray[i - 1];
				jewelList[i].SetActive(false);
				moneyList[i].SetActive(true);
			}
			selectButtonList [i].normalSprite = "sjaj1";
		}
		switch (MainMenu.Instance.CurrentSelectSceneType) {
			case UnlockSceneType.Graveyard: {
					selectLabList [0].text = "已选择";
					selectButtonList [0].normalSprite = "sjaj";
					break;
				}
			case UnlockSceneType.City: {
					selectLabList [1].text = "已选择";
					selectButtonList [1].normalSprite = "sjaj";
					break;
				}
			case UnlockSceneType.Desert: {
					selectLabList [2].text = "已选择";
					selectButtonList [2].normalSprite = "sjaj";
					break;
				}
			case UnlockSceneType.Iceland: {
					selectLabList [3].text = "已选择";
					selectButtonList [3].normalSprite = "sjaj";
					break;
				}
			}
	}
	/// <summary>
	/// 文本框信息界面背景图关闭函数
	/// </summary>
	private void closeAllMask() {
		foreach (GameObject go in maskList) {
			go.SetActive(false);
		}
	}

	#region   新手引导相关
    public void ShowTutorialSceneSelect()
    {
    }

    public void HideTutorialSceneSelect()
    {
    }
	#endregion 
}
