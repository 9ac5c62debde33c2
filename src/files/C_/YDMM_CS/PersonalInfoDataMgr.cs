/*
 * Shows the local player's stats. LoadPersonalInfoData copies maxscore, score, dist, coin and
 * infected from a server dictionary into labels. RefreshIconInfo sets the icon sprite to "tx" plus
 * PlayerDataMgr.Icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class PersonalInfoDataMgr : MonoBehaviour
{
    public static PersonalInfoDataMgr Instance;

    [SerializeField]
    private UISprite iconSprite;
    [SerializeField]
    private UILabel maxScoreLab;//历史分数
    [SerializeField]
    private UILabel ThisWeekMaxScoreLab;
    [SerializeField]
    private UILabel ThisWeekMaxDisLab;
    [SerializeField]
    private UILabel ThisWeekMaxGoldLab;
    [SerializeField]
    private UILabel ThisWeekMaxInflectedLab;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 从net服务器获取数据时调用
    /// </summary>
    public void LoadPersonalInfoData(Dictionary<string, object> jsonData) {
        // All reads come before any label write, so a missing key throws KeyNotFoundException
        // before any label changes.
        string historyScore = jsonData["maxscore"].ToString();
        string thisWeekMaxScore = jsonData["score"].ToString();
        string thisWeekMaxDis = jsonData["dist"].ToString();
        string thisWeekMaxGoldNum = jsonData["coin"].ToString();
        string thisWeekMaxInflectedNum = jsonData["infected"].ToString();
        maxScoreLab.text = historyScore;
        ThisWeekMaxScoreLab.text = thisWeekMaxScore;
        ThisWeekMaxDisLab.text = thisWeekMaxDis;
        ThisWeekMaxGoldLab.text = thisWeekMaxGoldNum;
        ThisWeekMaxInflectedLab.text = thisWeekMaxInflectedNum;
    }
    /// <summary>
    /// 当确定更换头像后调用调用
    /// </summary>
    public void RefreshIconInfo() {
        // Reads the value that IconSelectMgr.SubmitSelect stores. For example, Icon "7" gives
        // sprite "tx7".
        iconSprite.spriteName = "tx" + PlayerDataMgr.Instance.Icon;
    }
}
