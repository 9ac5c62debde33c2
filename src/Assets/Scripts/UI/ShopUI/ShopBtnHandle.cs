/*
 * Keeps the header labels showing current diamonds and coins, refreshing them whenever the object
 * is enabled. Its buttons open the shop at the stamina or coin tab and close the upgrade and
 * unlock panels without animation.
 */
using UnityEngine;

public class ShopBtnHandle : MonoBehaviour
{
    public static ShopBtnHandle Instance;
    public UILabel StaminaLab;
    public UILabel DiamondLab;
    public UILabel CoinLab;
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// OnEnable runs after Awake, so the labels are filled each time the header becomes visible.
    /// </summary>
    void OnEnable()
    {
       RefreshCoinDiamondStaminaData();
    }

    void Start()
    {
        if (!StaminaLab || !DiamondLab || !CoinLab)
        {
            Debug.LogError("StaminaLab or DiamondLab or CoinLab is null !");
        }
    }

    /// <summary>
    /// Opens the shop first, then closes the other two panels instantly so only the shop remains.
    /// </summary>
    public void OpenStaminaUI()
    {
        ShopUI.Instance.OpenStaminaUI();
        UpgradeMgr.Instance.QuitWithOutAnim();
        UnLock.Instance.QuitWithoutaAnim();
    }

    public void OpenCoinUI()
    {
        ShopUI.Instance.OpenCoinUI();
        UpgradeMgr.Instance.QuitWithOutAnim();
        UnLock.Instance.QuitWithoutaAnim();
    }

    /// <summary>
    /// Writes only the diamond and coin labels.
    /// </summary>
    public void RefreshCoinDiamondStaminaData()
    {
        DiamondLab.text = ShopData.Instance.Diamonds.ToString();
        CoinLab.text = ShopData.Instance.Coins.ToString();
    }
}
