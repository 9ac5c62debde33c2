/*
 * Singleton that opens and closes three lottery panels with NGUI tweens: the lottery panel with
 * its own mask, the not-enough-gems shop prompt, and the help panel, the last two sharing
 * secondMaskObj. Opening activates the mask and panel and plays the tween forward over 0.15 s.
 * Closing plays it in reverse with a callback that hides the objects when the tween ends. The
 * callbacks ed and ed1 are bound in Start, so closes must come after Start has run.
 */
using UnityEngine;
using UnityTools;

public class LotteryMgr : MonoBehaviour
{
    public static LotteryMgr Instance;
    [SerializeField] GameObject firstMaskObj;//次屏障阻挡，让第一个界面无法操作
    [SerializeField] TweenScale ts;//第一个抽奖界面的缩放动画
    [SerializeField] GameObject secondMaskObj;//第二个屏障遮罩，让第二个界面无法操作
    [SerializeField] TweenScale secondTs;//第二个抽奖界面（前往商店）缩放动画
    [SerializeField] TweenTransform thirdTT;
    /// <summary>
    /// These delegates are not oneShot, so each close clears onFinished before adding one, keeping
    /// a single callback per close.
    /// </summary>
    EventDelegate ed = new EventDelegate();
    EventDelegate ed1 = new EventDelegate();
    [HideInInspector] public bool IsOpenHelp = false;
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        ed.target = this;
        ed.methodName = "delayCloseLotteryUI";
        ed1.target = this;
        ed1.methodName = "delayCloseGoShoppingUI";
    }

    //打开抽奖UI界面
    public void OpenLotteryUI()
    {
        // Exit stays blocked from opening until delayCloseLotteryUI runs at the end of the close
        // tween.
        PlayerDataMgr.Instance.IsAllowExit = false;
        // Durations are reset on each open because GoShopping sets them to 0.
        ts.duration = 0.15f;
        firstMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        ts.PlayForward();
    }
    //打开钻石不足前往商店UI
    public void OpenGoShoppingUI()
    {
        secondTs.duration = 0.15f;
        secondMaskObj.SetActive(true);
        secondTs.gameObject.SetActive(true);
        secondTs.onFinished.Clear();
        secondTs.PlayForward();
    }
    //打开帮助UI
    public void OpenHelpUI()
    {
        IsOpenHelp = true;
        thirdTT.duration = 0.15f;
        secondMaskObj.SetActive(true);
        thirdTT.gameObject.SetActive(true);
        thirdTT.onFinished.Clear();
        thirdTT.PlayForward();
    }

    //前往商店按钮监听的方法
    public void GoShopping()
    {
        // Zero duration makes the reversed tweens finish at once, and the objects are then hidden
        // directly before the shop opens.
        ts.duration = 0f;
        secondTs.duration = 0f;
        ts.PlayReverse();
        secondTs.PlayReverse();
        secondTs.gameObject.SetActive(false);
        secondMaskObj.SetActive(false);
        ts.gameObject.SetActive(false);
        firstMaskObj.SetActive(false);
        ShopMgr.Instance.OpenShopUI();
    }

    //关闭关闭抽奖UI的方法
    public void CloseLotteryUI()
    {
        ts.onFinished.Clear();
        ts.onFinished.Add(ed);
        ts.PlayReverse();
    }

    //关闭钻石不足前往商店的方法
    public void CloseGoShoppingUI()
    {
        secondTs.onFinished.Clear();
        secondTs.onFinished.Add(ed1);
        secondTs.PlayReverse();
        // These re-enable the buttons that CardMove.OpenAllChest disabled before sending the
        // player here.
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Open, true);
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Refresh, true);
    }

    //关闭帮助按钮的UI
    public void CloseHelpUI()
    {
        IsOpenHelp = false;
        thirdTT.onFinished.Clear();
        // Reuses ed1, so the end of the help slide hides the shared secondMaskObj along with
        // secondTs's object, while thirdTT's object stays active.
        thirdTT.onFinished.Add(ed1);
        thirdTT.PlayReverse();
    }

    //用来给关闭抽奖界面动画的OneShot用的方法，方便关闭动画结束后将UI物体隐藏掉
    void delayCloseLotteryUI()
    {
        ts.gameObject.SetActive(false);
        firstMaskObj.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
    }

    //用来给关闭前往商店动画的OneSHot用的方法，方便关闭动画结束后将UI物体隐藏掉
    void delayCloseGoShoppingUI()
    {
        secondTs.gameObject.SetActive(false);
        secondMaskObj.SetActive(false);
    }
}
