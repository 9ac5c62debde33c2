/*
 * Holds inspector references for the upgrade view and swaps the role picture by RoleType. Each
 * UpgradePart groups a level label, four SliderCtr bars and one label, and UpgradeContentList
 * keeps them as a list.
 */
using UnityEngine;
using System.Collections.Generic;


public class UpgradeContent : MonoBehaviour
{
    public UIButton UpgradeButton;
    public UISprite PayIcon;
    public UILabel PayAmountLab;
    public UILabel CurrentZombieNum;
    public UITexture RoleSTexture;

    public List<UpgradePart> UpgradeContentList = new List<UpgradePart>();
    public List<Texture> RoleTextureList = new List<Texture>();
    /// <summary>
    /// Serializable, so UpgradeContentList entries can be filled in the inspector.
    /// </summary>
    [System.Serializable]
    public class UpgradePart
    {
        public UILabel Level;
        public SliderCtr Tineng;
        public SliderCtr Sudu;
        public SliderCtr Jiacheng;
        public SliderCtr MaxZombie;
        public UILabel Epool;
    }

    /// <summary>
    /// RoleTextureList needs at least five textures, ordered Normal, Police, Peri, SantaClaus,
    /// ChinaZombie; any other role leaves the current texture unchanged.
    /// </summary>
    public void SetRoleTexture(RoleType role)
    {
        switch (role)
        {
            case RoleType.Normal:
                RoleSTexture.mainTexture = RoleTextureList[0];
                break;
            case RoleType.Police:
                RoleSTexture.mainTexture = RoleTextureList[1];
                break;
            case RoleType.Peri:
                RoleSTexture.mainTexture = RoleTextureList[2];
                break;
            case RoleType.SantaClaus:
                RoleSTexture.mainTexture = RoleTextureList[3];
                break;
            case RoleType.ChinaZombie:
                RoleSTexture.mainTexture = RoleTextureList[4];
                break;
        }
    }

}
