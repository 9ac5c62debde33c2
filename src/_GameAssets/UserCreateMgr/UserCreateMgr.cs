/*
 * Runs first-launch user creation. Awake loads the block-word list from Resources.
 * OpenUserCreateUI shows the mask and the scale tween and blocks exit. CreateUser checks the typed
 * name, stores it, sends the create request through NetWorkMgr and closes the window. Closing
 * waits for the reverse tween, then starts the tutorial or fetches the notice and allows exit
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// User create mgr.控制新用户创建的总类
/// </summary>
public class UserCreateMgr : MonoBehaviour
{
    #region 外部
    //单例
    public static UserCreateMgr Instance;
    #endregion

    #region 内部
    //第一次启动创建用户的遮罩
    [SerializeField]
    private GameObject firstMask;
    //创建用户的窗口
    [SerializeField]
    private TweenScale ts;
    //输入框
    [SerializeField]
    private UIInput inputName;
    //屏蔽字列表
    private List<object> blockWordList;
    //delegate
    private EventDelegate ed = new EventDelegate();
    #endregion

    #region 生命周期函数

    void Awake()
    {
        // The block-word list is loaded here, so it is ready before any CreateUser call.
        Instance = this;
        //加载json
        loadBlockWordJson();
    }
    #endregion

    #region 打开-关闭
    //打开
    public void OpenUserCreateUI()
    {
        // Exit stays blocked until delayCloseUserCreateUI runs after the close tween.
        PlayerDataMgr.Instance.IsFirstIn = 1;
        PlayerDataMgr.Instance.IsAllowExit = false;
        firstMask.SetActive(true);
        ts.gameObject.SetActive(true);
        // Clearing onFinished keeps a pending close callback from firing after this open tween.
        ts.onFinished.Clear();
        ts.PlayForward();
    }

    //关闭
    public void CloseUserCreateUI()
    {
        // ed calls delayCloseUserCreateUI by method name when the reverse tween ends.
        ed.target = this;
        ed.methodName = "delayCloseUserCreateUI";
        ts.onFinished.Clear();
        ts.onFinished.Add(ed);
        ts.PlayReverse();
    }

    /// <summary>
    /// 延时关闭UserCreateUI
    /// </summary>
    private void delayCloseUserCreateUI()
    {
        if (TutorialMgr.Instance.IsTutorial)
        {
            TutorialMgr.Instance.StartTutorial();
        }
        else
        {
            //获取公告
            NetWorkMgr.Instance.GetNotice();
        }
       
        ts.gameObject.SetActive(false);
        firstMask.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
    }
    #endregion

    /// <summary>
    /// 加载屏蔽字json
    /// </summary>
    private void loadBlockWordJson()
    {
        // Expects a JSON text asset with a top-level object holding a BlockWord array.
        TextAsset tx = Resources.Load("Json/BlockWord") as TextAsset;
        string str = tx.ToString();

        Dictionary<string, object> dic = IxvatecMiniJSON.Json.Deserialize(str) as Dictionary<string, object>;

        blockWordList = dic["BlockWord"] as List<object>;
    }

    /// <summary>
    /// 创建用户回调
    /// </summary>
    public void CreateUser()
    {
        // The name is trimmed once for all checks. Block words are matched before uppercasing, so
        // the match is case-sensitive on the typed text.
        string typed = inputName.value.Trim();
        // Block words are checked first, so a long name containing one gets the sensitive-word
        // notice.
        if (containsBlockWord(typed))
        {
            NetNtfMgr.Instance.ShowWaitWithNtf("姓名不能包含敏感词汇！");
        }
        else if (!string.IsNullOrEmpty(typed) && typed.Length < 6)
        {
            // Reached only for 1 to 5 characters after trimming. Integer Random.Range excludes its
            // upper bound, so the icon is 1 to 10.
            string iconIndex = Random.Range(1, 11).ToString();
            // Example: "  bob " is stored as "BOB".
            string name = inputName.value.Trim().ToUpper();
            PlayerDataMgr.Instance.UserName = name;
            PlayerDataMgr.Instance.TempIcon = iconIndex;
            PlayerDataMgr.Instance.Icon = iconIndex;
            RankDataMgr.Instance.InitMeItem();
            NetWorkMgr.Instance.CreateUser();

            CloseUserCreateUI();
            PlayerDataMgr.Instance.HasCreateUser = "1";
        }
        else if (!string.IsNullOrEmpty(typed))
        {
            // Reached for names of six or more characters after trimming.
            NetNtfMgr.Instance.ShowWaitWithNtf("姓名长度不能大于5！");
        }
        else
        {
            NetNtfMgr.Instance.ShowWaitWithNtf("请输入姓名...！");
        }
    }

    private bool containsBlockWord(string text)
    {
        foreach (object word in blockWordList)
        {
            string w = word as string;
            // Empty or non-string entries are skipped, and any substring match rejects the name.
            if (!string.IsNullOrEmpty(w) && text.Contains(w))
                return true;
        }
        return false;
    }
}
