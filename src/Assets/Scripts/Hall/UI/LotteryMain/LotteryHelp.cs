/*
 * Fills the help text list with fixed lines once in Start. When this object is clicked while the
 * help is open, it closes the help panel through LotteryMgr.
 */
using UnityEngine;

public class LotteryHelp : MonoBehaviour
{

    [SerializeField] private UITextList utl;
    // Use this for initialization
    void Start()
    {
        utl.Add("奇幻神秘宝箱内含大量金币、珍贵道具、宝\n");
        utl.Add("石、体力、个性角色，更有酷炫坐骑等你来\n");
        utl.Add("拿。\n");
        utl.Add("寻宝提示：\n");
        utl.Add("1.一个宝箱每次只可随机获得一件奖励物品.\n");
        utl.Add("2.体力已满时，额外体力将以邮件形式发送，\n");
        utl.Add("  小伙伴们可在我的邮箱中领取.\n");
        utl.Add("3.每日可免费打开一个宝箱，小伙伴们可不\n");
        utl.Add("  要错过机会.\n");
        utl.Add("4.加入VIP还可每日还可额外免费打开一个\n");
        utl.Add("  宝箱.\n");
        utl.Add("5.打开宝箱越多，收获越大.\n");
        utl.Add("6.全部同时打开更可享受8折优惠，单一打\n");
        utl.Add("  开到最后一个宝箱时可同样享受8折优\n");
        utl.Add("  惠.");
    }

    void OnClick()
    {
        // The flag check keeps a click from replaying the close tween once the panel is already
        // closed.
        if (LotteryMgr.Instance.IsOpenHelp)
        {
            LotteryMgr.Instance.CloseHelpUI();
        }
    }
}
