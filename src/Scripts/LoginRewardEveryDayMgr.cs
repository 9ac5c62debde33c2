/*
 * Opens and closes the daily login reward panel with a scale tween and a mask, and blocks exit
 * while the panel is shown. Opening chains LoginRewardMoveControl.LoginRewardOperate onto the grow
 * tween. Claiming reverses the tween, and the close handler then requests the notice.
 */
using UnityEngine;

public class LoginRewardEveryDayMgr : MonoBehaviour
{

    public static LoginRewardEveryDayMgr Instance;
    [SerializeField]
    private TweenScale ts;
    [SerializeField]
    private GameObject firstMaskObj;


    //已经登录的天数
    public int HaveLoginDays;

    private EventDelegate ed = new EventDelegate();

    private EventDelegate ed1 = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
        
        ed.methodName = "delayCloseUI";
        ed.target = this;

        ed1.target = LoginRewardMoveControl.Instance;
        ed1.methodName = "LoginRewardOperate";

    }

    //打开每日登录时间
    public void OpenLoginRewardEveryDayUI()
    {
        // Does nothing while the tutorial upgrade panel is active.
        if (TutorialMgr.Instance.PalneUpgradeSt0.activeSelf)
        {
            return;
        }

        Debug.LogError("签到用户Id：" + PlayerDataMgr.Instance.UserId);
        PlayerDataMgr.Instance.IsAllowExit = false;
        firstMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        // Reassigned on every open so that the target is the current
        // LoginRewardMoveControl.Instance.
        ed1.target = LoginRewardMoveControl.Instance;
        ed1.methodName = "LoginRewardOperate";
        ts.onFinished.Add(ed1);
        ts.PlayForward();
    }

    //点击领取按钮
    public void ReveiveLoginReward()
    {


        ts.onFinished.Clear();
        ts.onFinished.Add(ed);
        ts.PlayReverse();
    }


    //关闭每日登录界面
    private void delayCloseUI()
    {
        // The notice request follows the closing of this panel.
        NetWorkMgr.Instance.GetNotice();

        ts.gameObject.SetActive(false);
        firstMaskObj.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;

    }
    
}
