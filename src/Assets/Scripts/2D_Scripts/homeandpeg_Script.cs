/*
 * Opens the gift bag shop and closes the upgrade and unlock panels without their animations.
 */
using UnityEngine;

public class HomeAndPegMgr : MonoBehaviour {
	
    public void OpenShopUI()
    {
        ShopUI.Instance.OpenGiftBagUI();
        UpgradeMgr.Instance.QuitWithOutAnim();
        UnLock.Instance.QuitWithoutaAnim();
    }
}
