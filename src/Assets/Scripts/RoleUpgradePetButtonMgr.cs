/*
 * Handles the three tabs of the role, upgrade and pet screen. Each click first sets every tab
 * label to TabOffColor, then gives the clicked tab TabOnColor and asks RoleUpgradePetScrollViewMgr
 * to show the matching list. Instance is set in Awake so other scripts can reach it.
 */
using UnityEngine; 
 
public class RoleUpgradePetButtonMgr : MonoBehaviour  
{
    public static RoleUpgradePetButtonMgr Instance;

    [SerializeField] 
    private UILabel buttonRole;
    [SerializeField]
    private UILabel buttonTool;
    [SerializeField]
    private UILabel buttonPet;

    string roleOn = "js~~";
    string roleOff = "js~~1";
    string upgradeOn = "shengji";
    string upgradeOff = "shengji1";
    string petOn = "cw";
    string petOff = "cw1";

    [SerializeField]
    private Color TabOnColor;
    [SerializeField]
    private Color TabOffColor;

    void Awake()
    {
        Instance = this;
    }

    //选择角色
    public void ClickButtonRole()
    {
        // The reset runs first; if it ran after, it would overwrite the clicked tab's on color.
        resetAllButtonState();

        buttonRole.color = TabOnColor;

        RoleUpgradePetScrollViewMgr.Instance.DisplayScrollViewRole();
    }

    //选择工具
    public void ClickButtonUpgrade()
    {
        resetAllButtonState();

        buttonTool.color = TabOnColor;

        RoleUpgradePetScrollViewMgr.Instance.DisplayScrollViewUpgrade();
    }

    //选择宠物
    public void ClickButtonPet()
    {
        resetAllButtonState(); 
        
        buttonPet.color = TabOnColor;

        RoleUpgradePetScrollViewMgr.Instance.DisplayScrollViewPet();
    }

    private void resetAllButtonState()
    {
        buttonRole.color = TabOffColor;
        buttonTool.color = TabOffColor;
        buttonPet.color = TabOffColor;

    }
}
