/*
 * Swaps between two inspector-set skill bar objects so that one is shown and the other hidden;
 * Awake stores this as the static Instance that callers use to reach the two switches.
 */
using UnityEngine;

/// <summary>
/// 技能栏: 接力时换成接力角色的技能, 平时是普通道具技能
/// </summary>
public class JieliSkill : MonoBehaviour
{
    public static JieliSkill Instance;

    [SerializeField]
    private GameObject NormalSkillObj;
    [SerializeField]
    private GameObject JieliSkillObj;

    void Awake()
    {
        Instance = this;
    }

    public void ChangeToJieliSkill()
    {
        NormalSkillObj.SetActive(false);
        JieliSkillObj.SetActive(true);
    }

    public void ChangeToNormalSkill()
    {
        JieliSkillObj.SetActive(false);
        NormalSkillObj.SetActive(true);
    }
}
