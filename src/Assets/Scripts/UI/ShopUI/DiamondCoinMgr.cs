/*
 * Copies ShopData's coin and diamond counts into the shop's two labels, and exposes itself through
 * a static Instance set in Awake.
 */
using UnityEngine;

public class DiamondCoinMgr : MonoBehaviour
{
    public static DiamondCoinMgr Instance;

    [SerializeField]
    private UILabel coinLab;
    [SerializeField]
	private UILabel diamondLab;

    void Awake()
    {
    	Instance = this;
    }


    public void RefreshShopCoinAndDiamond()
    {
		coinLab.text = ShopData.Instance.Coins.ToString();
		diamondLab.text = ShopData.Instance.Diamonds.ToString();
	}
}
