/*
 * Button handlers that each add a fixed number of jewels, from 10 to 50, through ShopData.AddJewel
 * and then refresh the top-bar counters.
 */
using UnityEngine;

public class JewelBuyMgr : MonoBehaviour
{
    public JewelBuyMgr()
    {
    }
    public void AddJewelOne()
    {
        addJewel(10);
    }
    public void AddJewelTwo()
    {
        addJewel(20);
    }
    public void AddJewelThree()
    {
        addJewel(30);
    }
    public void AddJewelFour()
    {
        addJewel(40);
    }
    public void AddJewelFive()
    {
        addJewel(50);
    }
    private void addJewel(int num)
    {
        ShopData.Instance.AddJewel(num);
        MainMenuTopButtonMgr.Instance.RefreshGoldJewelStaminaNo();
    }
}
