/*
 * Gift-bag purchase handlers. Each one deducts a fixed price, credits one AddSuperBigGiftBag call
 * with seven fixed amounts, then refreshes both currency displays. When the deduction fails it
 * logs an error and nothing is granted.
 */
using UnityEngine;

public class GiftBagBuy : MonoBehaviour {
	
	/// <summary>
	/// Costs 40000 coins; the other two bags cost diamonds.
	/// </summary>
	public void SmallGiftBagBuy()
    {
        if (ShopData.Instance.MinusCoins(40000))
        {
            ShopData.Instance.AddSuperBigGiftBag(3, 0, 2, 3, 2, 0, 0);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("金币不足！");
        }
	}

	/// <summary>
	/// Costs 80 diamonds.
	/// </summary>
	public void MiddleGiftBagBuy()
    {
        if (ShopData.Instance.MinusDiamonds(80))
        {
            ShopData.Instance.AddSuperBigGiftBag(5, 5, 5, 0, 5, 0, 0);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("钻石不足！");
        }
	}

	/// <summary>
	/// Costs 120 diamonds.
	/// </summary>
	public void BigGiftBagBuy()
    {
        if (ShopData.Instance.MinusDiamonds(120))
        {
            ShopData.Instance.AddSuperBigGiftBag(0, 0, 0, 0, 10, 5, 20000);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("钻石不足！");
        }
	}
	
}
