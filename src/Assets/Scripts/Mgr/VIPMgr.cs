/*
 * Controls the VIP popup and its purchase. Start hides the mask and popup, and disables the buy
 * button if VIP is already active. OpenVIPUI shows the mask, scales the popup in and blocks exit.
 * CloseVIPUI scales it out, and the tween's finished callback then hides both and allows exit
 * again. GetVIPAward starts a payment only for players without VIP, and GetVIPAwardSucceed unlocks
 * and equips the VIP role and pet, sets bonuses and refreshes the UI.
 */
using UnityEngine;

public class VIPMgr : MonoBehaviour
{
    public static VIPMgr Instance;

    /// <summary>
    /// 首次动画引用
    /// </summary>
    [SerializeField]
    private TweenScale ts;

    [SerializeField]
    private GameObject FirstMaskObj;

    [SerializeField]
    private UIButton getVIPButton;


    /// <summary>
    /// 已经呈现在UI上
    /// </summary>
    public bool HasShow = false;

    /// <summary>
    /// Reused on every close. CloseVIPUI binds it to closeFirstMask by method name, so that method
    /// must keep its name.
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
            ts.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            ts.gameObject.SetActive(false);
        }

        if (PlayerDataMgr.Instance.GetVIPActiveState() == true)
        {
            getVIPButton.isEnabled = false;
        }


        HasShow = false;
    }

    /// <summary>
    /// 打开VIP UI
    /// </summary>
    public void OpenVIPUI(bool NeedDelay = false)
    {
        // Exit stays blocked until closeFirstMask runs at the end of the close tween.
        PlayerDataMgr.Instance.IsAllowExit = false;

        FirstMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);

        // Drops any closeFirstMask callback left by CloseVIPUI, so an interrupted close cannot
        // hide the popup just reopened.
        ts.onFinished.Clear();
        if (NeedDelay == true)
        {
            ts.delay = 0.2f;
        }
        else
        {
            ts.delay = 0;
        }
        ts.PlayForward();

        HasShow = true;
    }
    /// <summary>
    /// 关闭VIP UI
    /// </summary>
    public void CloseVIPUI()
    {
        ts.onFinished.Clear();

        eventDel.target = this;
        eventDel.methodName = "closeFirstMask";
        // The mask and popup are hidden only after the reverse tween finishes, so the shrink is
        // visible.
        ts.onFinished.Add(eventDel);
        ts.PlayReverse(); 

        HasShow = false;
    }
    void closeFirstMask()
    {
        FirstMaskObj.SetActive(false);
        ts.gameObject.SetActive(false);

        PlayerDataMgr.Instance.IsAllowExit = true;
    }


    /// <summary>
    /// 申请付款
    /// </summary> 
    public void GetVIPAward()
    {
        if (PlayerDataMgr.Instance.GetVIPActiveState() == false)
        {
            PayMgr.Instance.StartPay(ProductNameType.VIP);
        }
    }

    /// <summary>
    /// 付款成功，开始刷新数据
    /// </summary>
    public void GetVIPAwardSucceed()
    {
        // Applies every VIP effect without checking GetVIPActiveState, so a second call repeats
        // them.
        PlayerDataMgr.Instance.IsFreeLottery = true;
        NetWorkMgr.Instance.UpdateVIPInfo();

        PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.ChinaZombie, 1);
        PlayerDataMgr.Instance.SetCurrentPetActiveState(PetAnimalType.One, 1);

        PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.ChinaZombie);
        PlayerDataMgr.Instance.SetCurrentPetActiveState(PetAnimalType.One, 1);

        RoleUpgradePetDataMgr.Instance.scoreAdd2 = 0.1f;
        RoleUpgradePetDataMgr.Instance.goldAdd2 = 0.1f;

        PlayerDataMgr.Instance.SetVIPActiveState(true);

        RolePetHint.Instance.DisplayNeedUnlockRoleCount();
        RolePetHint.Instance.DisplayNeedUnlockPetCount();

        PlayerDataMgr.Instance.SetPetUseState(PetAnimalType.One);

        RoleUpgradePetDataMgr.Instance.ChangeRoleUseState();
        RoleUpgradePetDataMgr.Instance.RoleChinaZombieDo();
        RoleUpgradePetDataMgr.Instance.ChangePetUseState();
        RolePetDataMgr.Instance.ChangeRoleUseState();
        RolePetDataMgr.Instance.ChangePetUseState();

        //btn_getVIP关闭
        getVIPButton.isEnabled = false;

        // Writes the static move speed shared by all PlayerSideMove instances.
        PlayerSideMove.moveSpeed = 30;

        PlayerInfoDetail.Instance.RefreshLabel();
    }

}
