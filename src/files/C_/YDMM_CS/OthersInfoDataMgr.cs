/*
 * Fills another player's detail panel from a server JSON dictionary. It reads sid, username, icon,
 * maxscore, score, dist, coin and infected, and writes each one's string form to a sprite or
 * label. The icon sprite name is "tx" plus the icon value.
 */
using UnityEngine;
using System.Collections.Generic;

public class OthersInfoDataMgr : MonoBehaviour
{
    public static OthersInfoDataMgr Instance;

    [SerializeField]
    private UISprite iconSprite;
    [SerializeField]
    private UILabel userNameLab;
    [SerializeField]
    private UILabel userIdLab;
    [SerializeField]
    private UILabel maxScoreLab;//历史分数
    [SerializeField]
    private UILabel thisWeekMaxSocreLab;
    [SerializeField]
    private UILabel thisWeekMaxDisLab;
    [SerializeField]
    private UILabel thisWeekMaxGoldLab;
    [SerializeField]
    private UILabel thisWeekMaxInflectedLab;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 从net服务器获取数据时调用
    /// </summary>
    public void LoadOthersInfoData(Dictionary<string, object> jsonData) {
        FriendDataItem data;
        data = new FriendDataItem();
        data.UserId = jsonData["sid"].ToString();
        data.UserName = jsonData["username"].ToString();
        data.Icon = jsonData["icon"].ToString();
        // Reads and writes are interleaved, so a missing key throws KeyNotFoundException after the
        // labels above it have already changed. A null value throws on ToString.
        iconSprite.spriteName = "tx" + jsonData["icon"].ToString();
        userNameLab.text = jsonData["username"].ToString();
        userIdLab.text = jsonData["sid"].ToString();
        maxScoreLab.text = jsonData["maxscore"].ToString();
        thisWeekMaxSocreLab.text = jsonData["score"].ToString();
        thisWeekMaxDisLab.text = jsonData["dist"].ToString();
        thisWeekMaxGoldLab.text = jsonData["coin"].ToString();
        thisWeekMaxInflectedLab.text = jsonData["infected"].ToString();
        
    }
}
