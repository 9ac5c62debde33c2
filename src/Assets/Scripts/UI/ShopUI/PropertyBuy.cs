/*
 * Shop handlers that each buy one unit of an item. A handler grants the item only after ShopData
 * reports a successful coin or diamond deduction. Both the shop currency labels and the
 * ShopBtnHandle labels are refreshed after a purchase, so the two displays agree. A failed
 * deduction only logs an error, and neither the item count nor the labels change.
 */
using UnityEngine;

public class PropertyBuy : MonoBehaviour {

	/// <summary>
	/// 1500 coins for one speed shoe.
	/// </summary>
	public void SpeedShoeBuy()
    {
        if (ShopData.Instance.MinusCoins(1500))
        {
            ShopData.Instance.AddSPeedShoe(1);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("金币不足！");
        }
	}

	/// <summary>
	/// 500 coins for one Dun.
	/// </summary>
	public void DunBuy()
    {
        if (ShopData.Instance.MinusCoins(500))
        {
            ShopData.Instance.AddDun(1);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("金币不足！");
        }

	}

	/// <summary>
	/// 500 coins, the same price as Dun.
	/// </summary>
	public void RVirusBuy()
    {
        if (ShopData.Instance.MinusCoins(500))
        {
            ShopData.Instance.AddRVirus(1);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("金币不足！");
        }

	}

	/// <summary>
	/// 10 diamonds for one relay baton.
	/// </summary>
	public void RelayBatonBuy()
    {
        if (ShopData.Instance.MinusDiamonds(10))
        {
            ShopData.Instance.AddRelayBaton(1);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("钻石不足！");
        }

	}

	/// <summary>
	/// 2000 coins, the highest coin price among these items.
	/// </summary>
	public void TVirusBuy()
    {
        if (ShopData.Instance.MinusCoins(2000))
        {
            ShopData.Instance.AddTVirus(1);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("金币不足！");
        }

	}

	/// <summary>
	/// 10 diamonds, the same price as the relay baton.
	/// </summary>
	public void VirusPrototypeBuy()
    {
        if (ShopData.Instance.MinusDiamonds(10))
        {
            ShopData.Instance.AddVirusPrototype(1);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("钻石不足！");
        }

	}
}
