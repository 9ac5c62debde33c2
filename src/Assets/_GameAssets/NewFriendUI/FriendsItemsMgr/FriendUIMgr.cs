/*
 * Drives the friend window. It opens and closes the window with one transform tween, keeps one of
 * three panels active, and hands loaded JSON to the manager on the matching panel. Closing hides
 * the objects only when the reverse tween finishes, through a callback on the tween.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Friend UI mgr.
/// </summary>
public class FriendUIMgr : MonoBehaviour
{
    public static FriendUIMgr Instance;
    //添加好友界面
    [SerializeField]
    private GameObject addFriendObj;
    //可能认识的人界面
    [SerializeField]
    private GameObject adfObj;
    //我的好友界面
    [SerializeField]
    private GameObject myFriendObj;
    //背景黑影
    public GameObject backGround;
    //放大打开的缩小关闭的tween动画
    [SerializeField]
    private TweenTransform tTran;

    /// <summary>
    /// A reused callback for Quit; NGUI calls DisActiveFriendMgrUI by name when the reverse tween
    /// ends.
    /// </summary>
    private EventDelegate Evt = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ShowMyFriendUI();
    }

    public void EnableFriendMgrUI()
    {
        backGround.SetActive(true);
        tTran.gameObject.SetActive(true);
        // Clearing onFinished drops a pending close callback, so opening right after Quit doesn't
        // hide the window when the tween ends.
        tTran.onFinished.Clear ();
        tTran.PlayForward ();
    }
    
    public void Quit()
    {
        Evt.methodName = "DisActiveFriendMgrUI";
        Evt.target = this;
        tTran.onFinished.Clear();
        tTran.onFinished.Add(Evt);
        tTran.PlayReverse();
    }

    public void DisActiveFriendMgrUI()
    {
        tTran.gameObject.SetActive(false);
        backGround.SetActive(false);
    }

    /// <summary>
    /// Each Show method deactivates the other two panels before activating its own, so exactly one
    /// stays visible.
    /// </summary>
    public void ShowAddFriendUI()
    {
        adfObj.SetActive(false);
        myFriendObj.SetActive(false);
        addFriendObj.SetActive(true);
    }

    public void ShowADFUI()
    {
        myFriendObj.SetActive(false);
        addFriendObj.SetActive(false);
        adfObj.SetActive(true);
    }

    public void ShowMyFriendUI()
    {
        adfObj.SetActive(false);
        addFriendObj.SetActive(false);
        myFriendObj.SetActive(true);
    }

    public void LoadAdfData(Dictionary<string, object> jsondata)
    {
        // Each Load method looks up the manager component on its panel with GetComponent on every
        // call and passes the parsed JSON through.
        adfObj.GetComponent<AdfMgr>().LoadAdfData(jsondata);
    }

    public void LoadMyfriendData(Dictionary<string, object> jsondata)
    {
        myFriendObj.GetComponent<MyFriendMgr>().LoadFriendData(jsondata);
    }

    public void LoadAddFrienddata(Dictionary<string, object> jsondata)
    {
        addFriendObj.GetComponent<AddFriendMgr>().LoadFriendCheckData(jsondata);
    }
}
