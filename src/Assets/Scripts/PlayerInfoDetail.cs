/*
 * Fills the role detail panel with the role's name and description from the "Roles" object in
 * Resources/Json/CharacterInfo, looked up by the RoleType name, and with its level and state from
 * PlayerDataMgr. Showinfo stores the role, opens the panel and fills it. RefreshLabel can be
 * called again later to update the panel, and does nothing while the panel is hidden.
 */
using System.Collections.Generic;
using KyleMiniJSON;
using UnityEngine;

/// <summary>
/// 角色详情: 名字、介绍、等级、激活状态 (Json/CharacterInfo 和 PlayerDataMgr)
/// </summary>
public class PlayerInfoDetail : MonoBehaviour
{
    public static PlayerInfoDetail Instance;

    [SerializeField]
    private GameObject Root;
    [SerializeField]
    private UILabel NameLab;
    [SerializeField]
    private UILabel InfoLab;
    [SerializeField]
    private UILabel LevelLab;
    [SerializeField]
    private UILabel StateLab;

    private RoleType currentType;
    private Dictionary<string, object> rolesDic;

    void Awake()
    {
        Instance = this;
    }

    public void Showinfo(RoleType type)
    {
        currentType = type;
        Root.SetActive(true);
        RefreshLabel();
    }

    public void RefreshLabel()
    {
        if (!Root.activeSelf)
            return;
        // The JSON is parsed on the first refresh and cached; a role name missing from it throws
        // at the lookup below.
        if (rolesDic == null)
        {
            TextAsset ta = Resources.Load("Json/CharacterInfo") as TextAsset;
            rolesDic = (Json.Deserialize(ta.ToString()) as Dictionary<string, object>)["Roles"] as Dictionary<string, object>;
        }
        Dictionary<string, object> roleDic = rolesDic[currentType.ToString()] as Dictionary<string, object>;
        NameLab.text = roleDic["Name"].ToString();
        InfoLab.text = roleDic["RoleInfo"].ToString();
        LevelLab.text = "LV." + PlayerDataMgr.Instance.GetCurrentRoleLevel(currentType);
        // An unlocked role shows as activated. Otherwise a positive use count is shown, for
        // example 3 gives "可使用3次", and with no uses left it shows as not activated.
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(currentType))
            StateLab.text = "已激活";
        else if (PlayerDataMgr.Instance.GetRoleUseTimes(currentType) > 0)
            StateLab.text = "可使用" + PlayerDataMgr.Instance.GetRoleUseTimes(currentType) + "次";
        else
            StateLab.text = "未激活";
    }
}
