/*
 * One row of a leaderboard list. InitRankItem fills in the name, avatar, score, province, VIP
 * badge and rank badge from a RankDataItem. It then wires the row's buttons: either a give-heart
 * button or an add-friend button, depending on SendHPstatus, and an avatar button that opens the
 * player's own profile or requests the other user's info. The handlers are bound through NGUI
 * EventDelegate by method name, so SendHeart, AddFriend and the target method names must stay as
 * spelled. A row marked bUserSelf reads its name, VIP badge and score from PlayerDataMgr whenever
 * it is enabled.
 */
using UnityEngine;

public class RankItem : MonoBehaviour
{
    /// <summary>
    /// The row user's ID, set by InitRankItem and bound into the button delegates as their
    /// argument.
    /// </summary>
    private string userId;
    [SerializeField]
    private bool bUserSelf;
    [SerializeField]
    private UILabel userName;
    [SerializeField]
    private UIButton iconBtn;

    [SerializeField]
    private UILabel score;
    [SerializeField]
    private UISprite rankPositionTopIcon;
    [SerializeField]
    private UISprite rankPositionIcon;
    [SerializeField]
    private UILabel rankPositionLab;
    [SerializeField]
    private UISprite vipIcon;

    [SerializeField]
    private UIButton giveHeartButton;

    [SerializeField]
    private UIButton AddFriendBtn;

    [SerializeField]
    private UILabel provinceLab;

    private bool isVIP;
    /// <summary>
    /// True when the server status is "1"; SendHeart then only shows the already-sent notice.
    /// </summary>
    private bool HasSendHeart;
    /// <summary>
    /// These delegates are reused across InitRankItem calls, with the target, method and argument
    /// overwritten each time.
    /// </summary>
    private EventDelegate sendHeartEd = new EventDelegate();

    private EventDelegate addFriendEd = new EventDelegate();

    void OnEnable()
    {
        if (bUserSelf)
        {
            userName.text = PlayerDataMgr.Instance.UserName;
            vipIcon.gameObject.SetActive(PlayerDataMgr.Instance.GetVIPActiveState());
            score.text = PlayerDataMgr.Instance.GetHighestScore().ToString();
        }
    }

    public void InitRankItem(RankDataItem data)
    {
        //更新昵称
        userId = data.UserId;

        userName.text = data.UserName;
        // The avatar sprite name is "tx" followed by the icon id, so icon 5 gives "tx5".
        iconBtn.normalSprite = "tx" + data.Icon;
        score.text = data.Score;
        if (provinceLab)
        {
            provinceLab.text = "(" + data.Province + ")";
        }

        //更新VIP
        if (data.IsVIP == "1")
        {
            // Only the exact string "1" counts as VIP; any other value clears the flag.
            isVIP = true;
        }
        else
        {
            isVIP = false;
        }
        //更新排名
        int pos = data.RankPosition;
        // Positions above 3 use the generic icon with a number label, and positions 1 to 3 use the
        // top icon with a sprite named after the position. Zero or negative positions match no
        // branch and leave the badges as the row's previous use set them.
        if (pos > 3)
        {
            rankPositionTopIcon.gameObject.SetActive(false);
            rankPositionIcon.gameObject.SetActive(true);
            rankPositionLab.gameObject.SetActive(true);
            rankPositionLab.text = pos.ToString();
        }
        else if (pos == 1)
        {
            rankPositionIcon.gameObject.SetActive(false);
            rankPositionLab.gameObject.SetActive(false);
            rankPositionTopIcon.gameObject.SetActive(true);
            rankPositionTopIcon.spriteName = "1";
        }
        else if (pos == 2)
        {
            rankPositionIcon.gameObject.SetActive(false);
            rankPositionLab.gameObject.SetActive(false);
            rankPositionTopIcon.gameObject.SetActive(true);
            rankPositionTopIcon.spriteName = "2";
        }
        else if (pos == 3)
        {
            rankPositionIcon.gameObject.SetActive(false);
            rankPositionLab.gameObject.SetActive(false);
            rankPositionTopIcon.gameObject.SetActive(true);
            rankPositionTopIcon.spriteName = "3";
        }
        vipIcon.gameObject.SetActive(isVIP);

        //更新体力或者好友按钮
        if (data.SendHPstatus == "0" || userId == PlayerDataMgr.Instance.UserId)
        {
            // Status "0", or the player's own row, hides the heart button; other rows then offer
            // add-friend instead.
            if (giveHeartButton)
            {
                giveHeartButton.gameObject.SetActive(false);
            }

            // The add-friend button starts grey if RankMgr already records a request to this user,
            // so the state survives list rebuilds.
            if (!bUserSelf)
            {
                AddFriendBtn.gameObject.SetActive(true);
                addFriendEd.target = this;
                addFriendEd.methodName = "AddFriend";
                addFriendEd.parameters[0] = new EventDelegate.Parameter(userId);
                AddFriendBtn.onClick.Clear();
                AddFriendBtn.onClick.Add(addFriendEd);

                if (RankMgr.Instance.FriendReqHasSend(userId))
                {
                    AddFriendBtn.GetComponentInChildren<UISprite>().color = Color.gray;
                }
                else
                {
                    AddFriendBtn.enabled = true;
                    if (AddFriendBtn.GetComponentInChildren<UISprite>())
                    {
                        AddFriendBtn.GetComponentInChildren<UISprite>().color = Color.white;
                    }
                }
            }
        }
        else
        {
            // Any other status shows the heart button. Status "1" means already sent, giving a
            // grey sprite with HasSendHeart true, and "2" means a heart can still be sent; other
            // values keep the previous handler.
            giveHeartButton.gameObject.SetActive(true);
            AddFriendBtn.gameObject.SetActive(false);
            if (data.SendHPstatus == "1")
            {
                sendHeartEd.target = this;
                sendHeartEd.methodName = "SendHeart";
                sendHeartEd.parameters[0] = new EventDelegate.Parameter(userId);
                giveHeartButton.onClick.Clear();
                giveHeartButton.onClick.Add(sendHeartEd);
                HasSendHeart = true;
                giveHeartButton.GetComponentInChildren<UISprite>().spriteName = "songtili(hui)";
            }

            else if (data.SendHPstatus == "2")
            {
                sendHeartEd.target = this;
                sendHeartEd.methodName = "SendHeart";
                sendHeartEd.parameters[0] = new EventDelegate.Parameter(userId);
                giveHeartButton.onClick.Clear();
                giveHeartButton.onClick.Add(sendHeartEd);
                HasSendHeart = false;
                giveHeartButton.GetComponentInChildren<UISprite>().spriteName = "songtili";
            }
        }

        //排行头像按钮更新逻辑
        if (userId.Equals(PlayerDataMgr.Instance.UserId))
        {
            // The own row shows the local highest score instead of the server score, and its
            // avatar opens the personal info panel; other rows call NetWorkMgr.GetUserInfo(userId,
            // true).
            score.text = PlayerDataMgr.Instance.GetHighestScore().ToString();
            EventDelegate ed = new EventDelegate();
            ed.target = PersonalInfoMgr.Instance;
            ed.methodName = "OpenPersonalInfoUI";
            iconBtn.onClick.Clear();
            iconBtn.onClick.Add(ed);
        }
        else
        {
            EventDelegate ed = new EventDelegate();
            ed.target = NetWorkMgr.Instance;
            ed.methodName = "GetUserInfo";
            ed.parameters[0] = new EventDelegate.Parameter(userId);
            ed.parameters[1] = new EventDelegate.Parameter(true);
            iconBtn.onClick.Clear();
            iconBtn.onClick.Add(ed);
        }
    }

    /// <summary>
    /// The VIP badge shows if either the local VIP state or the server flag from the last
    /// InitRankItem is set.
    /// </summary>
    public void RefreshSelfInfo()
    {
        iconBtn.normalSprite = "tx" + PlayerDataMgr.Instance.Icon;
        vipIcon.gameObject.SetActive(PlayerDataMgr.Instance.GetVIPActiveState() || isVIP);
    }

    /// <summary>
    /// A heart is sent only while RankDataMgr.ResendHPcount is above 0. If RecordLastResendHpCount
    /// is at or above that count, it is lowered to match, so values 5 and 3 give 3.
    /// </summary>
    public void SendHeart(string friendId)
    {
        if (HasSendHeart)
        {
            NetNtfMgr.Instance.ShowWaitWithNtf("今天已赠送体力,请明天继续！");
            return;
        }

        if (RankDataMgr.Instance.ResendHPcount > 0)
        {
            NetWorkMgr.Instance.SendHP(friendId);

            if (RankDataMgr.Instance.RecordLastResendHpCount >= RankDataMgr.Instance.ResendHPcount)
            {
                RankDataMgr.Instance.RecordLastResendHpCount = RankDataMgr.Instance.ResendHPcount;
            }

            giveHeartButton.GetComponentInChildren<UISprite>().spriteName = "songtili(hui)";
        }
        else
        {
            NetNtfMgr.Instance.StopWaitWithNtf("您今天已经赠送10*体力,明天可以继续哦！");
        }
    }

    /// <summary>
    /// The pending check uses the row's userId while the request uses friendId; both are the same
    /// value because InitRankItem binds userId as the argument. The ID is recorded in RankMgr after
    /// sending, so a repeat click only shows the waiting notice.
    /// </summary>
    public void AddFriend(string friendId)
    {
        if (RankMgr.Instance.FriendReqHasSend(userId))
        {
            NetNtfMgr.Instance.ShowWaitWithNtf("已发送好友请求，等待回复！");
            return;
        }
        NetWorkMgr.Instance.AddFriend(friendId);
        NetNtfMgr.Instance.ShowWaitWithNtf("已发送好友请求，请耐心等候！");
        AddFriendBtn.GetComponentInChildren<UISprite>().color = Color.gray;
        RankMgr.Instance.AddFriendReqId(userId);
    }
}
