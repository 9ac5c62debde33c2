/*
 * Opens and closes the role/upgrade/pet panel and three nested popups by playing NGUI TweenScale
 * animations forward and in reverse. Closing works through one shared EventDelegate: each method
 * clears a tween's onFinished, points the delegate at a method name, and plays the tween in
 * reverse, so the mask is hidden only after the shrink animation ends. Opening the main panel
 * blocks exit through PlayerDataMgr.IsAllowExit until closeFirstMask runs, and it sets the role
 * slider from the role currently in use.
 */
using UnityEngine;

public class RoleUpgradePetMgr : MonoBehaviour
{
	enum RoleUpgradePetPosUpdateType
    {
		Role,
        Upgrade,
        Pet
    }
    public static RoleUpgradePetMgr Instance;
    [SerializeField]
    private GameObject FirstMaskObj;
    [SerializeField]
    private TweenScale ts;
    [SerializeField]
    private GameObject SecondMaskObj;
    [SerializeField]
    private GameObject ThirdMaskObj;
    [SerializeField]
    private TweenScale secondTs;
    [SerializeField]
    private TweenScale ta;
    [SerializeField]
    private UISlider roleSlider;
    [SerializeField]
    private TweenScale sixthTs;
    public GameObject PanelTtUpgradeObj;
    public GameObject PanelTtUpgradeObj2;
    public GameObject PanelTtUpgradeObj3;
    /// <summary>
    /// One instance is reused by every tween. Each open or close reassigns its target and method
    /// name, so any tween still holding it calls whatever it was last set to.
    /// </summary>
    private EventDelegate eventDel = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (FirstMaskObj.activeSelf)
        {
            FirstMaskObj.SetActive(false);
        }

        if (ts.gameObject.activeSelf)
        {
            // The panel is shrunk to nearly zero before it is hidden, so the first PlayForward
            // grows it from that size.
            ts.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            ts.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 角色按钮事件添加
    /// </summary>
    public void OpenRoleUI()
    {
        openRoleUpgradePet(RoleUpgradePetPosUpdateType.Role);
		// The tab is selected now, and again when the opening tween finishes, because
		// openRoleUpgradePet pointed the delegate at the same ClickButton method.
		RoleUpgradePetButtonMgr.Instance.ClickButtonRole();
    }

    /// <summary>
    /// 更新事件添加
    /// </summary>
    public void OpenUpgradeUI()
    {
        openRoleUpgradePet(RoleUpgradePetPosUpdateType.Upgrade);
		RoleUpgradePetButtonMgr.Instance.ClickButtonUpgrade();
    }

    /// <summary>
    /// 宠物按钮事件添加
    /// </summary>
    public void OpenPetUI()
    {
        openRoleUpgradePet(RoleUpgradePetPosUpdateType.Pet);
        RoleUpgradePetButtonMgr.Instance.ClickButtonPet();
    }

    /// <summary>
    /// 当可以升级角色的时候添加事件
    /// </summary>
    public void OpenRoleUpgradeUI()
    {
        // onFinished is cleared before playing forward, so an earlier close callback cannot hide
        // the popup when the grow animation ends.
        SecondMaskObj.SetActive(true);
        secondTs.gameObject.SetActive(true);
        secondTs.onFinished.Clear();
        secondTs.PlayForward();
    }

    /// <summary>
    /// 购买VIP按钮点击
    /// </summary>
    public void OpenVIPBuyUI()
    {
        SecondMaskObj.SetActive(true);
        sixthTs.gameObject.SetActive(true);
        sixthTs.onFinished.Clear();
        sixthTs.PlayForward();
    }
	
    public void OpenUpgradeReminderUI()
    {
        ThirdMaskObj.SetActive(true);
        ta.gameObject.SetActive(true);
        ta.onFinished.Clear();
        ta.PlayForward();
    }
    public void BuyJinBiMax()
    {
        MainMenuButtonEventMgr.Instance.OpenGoldUI();
        CloseUpgradeReminderUI();
    }

    /// <summary>
    /// 角色界面总的关闭
    /// </summary>
    public void CloseRoleUpgradePetUI()
    {
        closeRoleUpgradePet();
    }

    /// <summary>
    /// 角色界面内部更新界面关闭
    /// </summary>
    public void CloseRoleUpgradeUI()
    {
        // The delegate is invoked by name when the reverse tween finishes, which is how the
        // private closeRoleUpgradeMask gets called.
        secondTs.onFinished.Clear();
        eventDel.target = this;
        eventDel.methodName = "closeRoleUpgradeMask";
        secondTs.onFinished.Add(eventDel);
        secondTs.PlayReverse();
    }

    public void CloseVIPBuyUI()
    {
        sixthTs.onFinished.Clear();
        eventDel.target = this;
        eventDel.methodName = "closeVIPBuyMask";
        sixthTs.onFinished.Add(eventDel);
        sixthTs.PlayReverse();
    }

    /// <summary>
    /// Disables exit, shows the mask, and sets the tween-finish callback to the ButtonMgr method
    /// that matches the requested tab before playing the grow animation.
    /// </summary>
    private void openRoleUpgradePet(RoleUpgradePetPosUpdateType type)
    {
        PlayerDataMgr.Instance.IsAllowExit = false;
        FirstMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        eventDel.target = RoleUpgradePetButtonMgr.Instance;
        switch (type)
        {
            case RoleUpgradePetPosUpdateType.Role:
				eventDel.methodName = "ClickButtonRole";
                break;
            case RoleUpgradePetPosUpdateType.Upgrade:
				eventDel.methodName = "ClickButtonUpgrade";
                break;
            case RoleUpgradePetPosUpdateType.Pet:
				eventDel.methodName = "ClickButtonPet";
                break;
            default:
                break;
        }

        ts.onFinished.Add(eventDel);

        // Indexes 0 to 4 are cast to RoleType, so the enum must keep those five roles at those
        // values. If several roles report in use, the last one checked sets the slider.
        for (int i = 0; i < 5; i++)
        {
            if (PlayerDataMgr.Instance.GetCurrentRoleUseState((RoleType)i))
            {
                switch ((RoleType)i)
                {
                    case RoleType.Normal:
                        roleSlider.value = 0f;
                        break;
                    case RoleType.Police:
                        roleSlider.value = 0f;
                        break;
                    case RoleType.Peri:
                        roleSlider.value = 0.34f;
                        break;
                    case RoleType.SantaClaus:
                        roleSlider.value = 0.654f;
                        break;
                    case RoleType.ChinaZombie:
                        roleSlider.value = 0.965f;
                        break;
                    default:
                        break;
                }
            }
        }

        ts.PlayForward();
    }

    private void closeRoleUpgradePet()
    {
        ts.onFinished.Clear();
        eventDel.target = this;
        eventDel.methodName = "closeFirstMask";
        ts.onFinished.Add(eventDel);
        ts.PlayReverse();
    }

    /// <summary>
    /// Called by name from the reverse tween set up in closeRoleUpgradePet; it is the only place
    /// that allows exit again.
    /// </summary>
    private void closeFirstMask()
    {
        FirstMaskObj.SetActive(false);
        ts.gameObject.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
    }

    private void closeRoleBuyMask()
    {
    }

    private void closeRoleUpgradeMask()
    {
        SecondMaskObj.SetActive(false);
        secondTs.gameObject.SetActive(false);
    }
    private void closeVIPBuyMask()
    {
        SecondMaskObj.SetActive(false);
        sixthTs.gameObject.SetActive(false);
    }

    /// <summary>
    /// 在铜币达到不足的情况来
    /// </summary>
    public void CloseUpgradeReminderUI()
    {
        // The popup and its mask are hidden by delayCloseUpgradeReminder only after the reverse
        // animation completes.
        ta.onFinished.Clear();
        eventDel.target = this;
        eventDel.methodName = "delayCloseUpgradeReminder";
        ta.onFinished.Add(eventDel);
        ta.PlayReverse();
    }
    private void delayCloseUpgradeReminder()
    {
        ta.gameObject.SetActive(false);
        ThirdMaskObj.SetActive(false);
    }
}
