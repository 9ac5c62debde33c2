/*
 * Button handlers that each add a fixed amount of gold, from 100 to 500, through ShopData.AddGold
 * and then refresh the top-bar counters.
 */
using UnityEngine;

public class GoldBuyMgr : MonoBehaviour
{

    public GoldBuyMgr()
    {
    }

    public void AddGoldOne()
    {
        addGold(100);
    }
    public void AddGoldTwo()
    {
        addGold(200);
    }
    public void AddGoldThree()
    {
        addGold(300);
    }
    public void AddGoldFour()
    {
        addGold(400);
    }
    public void AddGoldFive()
    {
        addGold(500);
    }
    private void addGold(int num)
    {
        ShopData.Instance.AddGold(num);
        MainMenuTopButtonMgr.Instance.RefreshGoldJewelStaminaNo();
    }
}
