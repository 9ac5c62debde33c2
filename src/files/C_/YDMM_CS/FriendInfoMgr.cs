/*
 * Shows a friend's detail popup. OpenfriendInfoUI fills the labels from a FriendDataItem, blocks
 * exit through PlayerDataMgr.IsAllowExit, shows the mask and plays the scale tween forward.
 * closefriendInfo plays the tween backward. The delegate wired in Start then calls close, which
 * hides the popup and allows exit again. The send-heart sprite reflects the remaining resend count
 * and the friend's SendHpstatus. SendHeart asks the network manager to send HP to the friend
 * stored by LoadInfoData.
 */
using UnityEngine;

public class FriendInfoMgr : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static FriendInfoMgr Instance;
    [SerializeField]
    private UISprite iconSprite;
    [SerializeField]
    private UILabel userNameLab;
    [SerializeField]
    private UILabel userIdLab;
    [SerializeField]
    private UILabel maxScoreLab;
    [SerializeField]
    private UILabel G_Rank;//全球排行
    [SerializeField]
    private UISprite IsVipObj;//是否为VIP
    [SerializeField]
    private TweenScale ts;
    [SerializeField]
    private GameObject fristMaskObj;
    private FriendDataItem _Ldata;

    [SerializeField]
    private UISprite SendHeartBtnSpr;
    [SerializeField]
    private UIButton SendHpbtn;

    /// <summary>
    /// This delegate is added to onFinished only when closing. Opening clears onFinished so the
    /// forward tween does not call close.
    /// </summary>
    private EventDelegate ed = new EventDelegate();
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        if (ts.gameObject.activeSelf)
        {
            ts.gameObject.SetActive(false);
        }
        if (fristMaskObj.activeSelf)
        {
            fristMaskObj.SetActive(false);
        }

        ed.target = this;
        ed.methodName = "close";
    }
    void OnEnable() {
        // Both branches enable the button; only the sprite changes, and it is greyed once no
        // resends remain.
        if (RankDataMgr.Instance.ResendHPcount <= 0) {
            SendHpbtn.enabled = true;
            SendHeartBtnSpr.spriteName = "songtili(hui)";
        } else {
            SendHpbtn.enabled = true;
            SendHeartBtnSpr.spriteName = "songtili";
        }
    }
    public void OpenfriendInfoUI(FriendDataItem data)
    {
        LoadInfoData(data);
        PlayerDataMgr.Instance.IsAllowExit = false;
        fristMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        ts.PlayForward();
        // Checks run in priority order: no resends left greys the button whatever the status,
        // status 1 greys it, and status 2 shows it active. Any other status keeps the sprite that
        // OnEnable set.
        if (RankDataMgr.Instance.ResendHPcount <= 0) {
            SendHeartBtnSpr.spriteName = "songtili(hui)";
        }else if (data.SendHpstatus == 1){
            SendHpbtn.enabled = true;
            SendHeartBtnSpr.spriteName = "songtili(hui)";        
        }else if (data.SendHpstatus == 2){//不是1不是-1可赠送
            SendHpbtn.enabled = true;
            SendHeartBtnSpr.spriteName = "songtili";
        }
    }
    public void DeleteFriend() {
        NetWorkMgr.Instance.DeleteFriend(_Ldata.UserId);
    }
    public void SendHeart() {
        // Status 1 shows a notice and returns before any network request.
        if (_Ldata.SendHpstatus == 1){
            NetNtfMgr.Instance.ShowWaitWithNtf("今天已赠送体力,请明天继续！");
            return;
        }
        if (RankDataMgr.Instance.ResendHPcount > 0){
            NetWorkMgr.Instance.SendHP(_Ldata.UserId);                     
            // Lowers the record to the current count when the record is at or above it. For
            // example, record 7 and count 5 give record 5. The sprite is greyed right after the
            // request is sent.
            if (RankDataMgr.Instance.RecordLastResendHpCount >= RankDataMgr.Instance.ResendHPcount){
                RankDataMgr.Instance.RecordLastResendHpCount = RankDataMgr.Instance.ResendHPcount;
            }
            SendHeartBtnSpr.spriteName = "songtili(hui)";
        }else{
            NetNtfMgr.Instance.StopWaitWithNtf("您今天已经赠送10*体力,明天可以继续哦！");
        }
    }
    public void closefriendInfo()
    {
        ts.onFinished.Add(ed);
        ts.PlayReverse();
    }
    void close()
    {
        fristMaskObj.SetActive(false);

        ts.gameObject.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
    }
    public void LoadInfoData(FriendDataItem data)
    {
        // Icon sprites are named "tx" plus the icon number, so icon "3" uses "tx3".
        iconSprite.spriteName = "tx" + data.Icon;
        userNameLab.text = data.UserName;
        userIdLab.text = data.UserId.ToString();
        maxScoreLab.text = data.Score.ToString();
        G_Rank.text = data.G_Rank.ToString();
        if (data.IsVip == 1){
            IsVipObj.gameObject.SetActive(true);
        }else{
            IsVipObj.gameObject.SetActive(false);
        }
        // DeleteFriend and SendHeart read this field, so they need LoadInfoData to have run first.
        _Ldata = data;
    }
}
