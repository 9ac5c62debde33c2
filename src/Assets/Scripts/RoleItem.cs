/*
 * Drives one role card in a selection list: ShowChoose and Unchoose toggle the selected marker and
 * the background tint, and ShowDetail opens the detail panel for LocalType. ShowUpgrade routes to
 * the upgrade routine for that role. Detail and upgrade requests are both ignored while the
 * tutorial is running.
 */
using UnityEngine; 

 

public class RoleItem : MonoBehaviour  
{ 
    /// <summary>
    /// Role this card stands for; it picks both the detail shown and the upgrade call.
    /// </summary>
    public RoleType LocalType;
    public UILabel RoleNameLab;                     
    public UILabel ZombieMaxLab;
    public UILabel Level;
    public SliderCtr Tineng;
    public SliderCtr Volicity;
    public SliderCtr Additive; 
 
    public UISprite BackGround;
    public Transform ChoosedTag;

    [SerializeField] 
    private Color ChoosedColor;
      
    public void ShowChoose()
    { 
        ChoosedTag.gameObject.SetActive(true); 

        // Tint set in the inspector; Unchoose restores white.
        BackGround.color = ChoosedColor;
        UICenterOnChild UCOC = GetComponent<UICenterOnChild>();
        
    }


    void DisAbleUc()
    {
        UICenterOnChild UCOC = GetComponent<UICenterOnChild>();
        // Not every card has a UICenterOnChild, so it is only disabled when one is present.
        if(UCOC != null)
        {
            UCOC.enabled = false;

        }
    }

    public void Unchoose()
    {

        ChoosedTag.gameObject.SetActive(false);

        BackGround.color = Color.white;
    }
    //显示详情
    public void ShowDetail()
    {
        if(TutorialMgr.Instance.IsTutorial)
            return;

        Debug.LogError("Show Info ------------------");
        PlayerInfoDetail.Instance.Showinfo(LocalType);
    }

    //升级
    public void ShowUpgrade()
    {
         if(TutorialMgr.Instance.IsTutorial)
            return;

         switch (LocalType)
            {
                case RoleType.Normal:
                RoleUpgradePetDataMgr.Instance.RoleNormalUpgrade();
                    break;
                case RoleType.ChinaZombie:
                    RoleUpgradePetDataMgr.Instance.RoleChinaZombieUpgrade();
                    break;
                case RoleType.Peri:
                    RoleUpgradePetDataMgr.Instance.RolePeriUpgrade();
                    break;
                case RoleType.Police:
                    RoleUpgradePetDataMgr.Instance.RolePoliceUpgrade();
                    break;
                case RoleType.SantaClaus:
                    RoleUpgradePetDataMgr.Instance.RoleSantaClausUpgrade();
                    break;
                // Tortoise, like any role not listed, triggers no upgrade.
                case RoleType.Tortoise:
                    break;
                default:
                    break;
            }
         }
}
