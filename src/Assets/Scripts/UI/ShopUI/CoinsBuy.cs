/*
 * Button handlers that trade diamonds for coins at 100 coins per diamond. Each handler credits
 * coins and refreshes both currency displays only when the diamond deduction succeeds, and logs an
 * error otherwise.
 */
using UnityEngine;

public class CoinsBuy : MonoBehaviour {

    public void AddCoin1()
    {
        
    }

    public void AddCoin2()
    {
        
    }

    public void AddCoin3()
    {
    }

    /// <summary>
    /// 5 diamonds buy 500 coins.
    /// </summary>
    public void AddCoin4()
    {
        if (ShopData.Instance.MinusDiamonds(5))
        {
            ShopData.Instance.AddCoins(500);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("钻石不足！");
        }
        
    }

    /// <summary>
    /// 10 diamonds buy 1000 coins.
    /// </summary>
    public void AddCoin5()
    {
        if (ShopData.Instance.MinusDiamonds(10))
        {
            ShopData.Instance.AddCoins(1000);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("钻石不足！");
        }
    }

    /// <summary>
    /// 50 diamonds buy 5000 coins.
    /// </summary>
    public void AddCoin6()
    {
        if (ShopData.Instance.MinusDiamonds(50))
        {
            ShopData.Instance.AddCoins(5000);
            DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
            ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData();
        }
        else
        {
            Debug.LogError("钻石不足！");
        }
    } 
}
