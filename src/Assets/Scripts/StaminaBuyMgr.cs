/*
 * Button handlers that each add 1 to 5 hearts through ShopData.AddStamina, which also updates
 * PlayerDataMgr.PlayerHearts, and then refresh the top-bar counters.
 */
using UnityEngine;

public class StaminaBuyMgr : MonoBehaviour
{
    public StaminaBuyMgr()
	{
	}
	public void AddStaminaOne()
	{
		addStamina(1);
	}
	public void AddStaminaTwo()
	{
		addStamina(2);
	}
	public void AddStaminaThree()
	{
		addStamina(3);
	}
	public void AddStaminaFour()
	{
		addStamina(4);
	}
	public void AddStaminaFive()
	{
		addStamina(5);
	}
	private void addStamina(int num)
	{
        ShopData.Instance.AddStamina(num);
        MainMenuTopButtonMgr.Instance.RefreshGoldJewelStaminaNo();
	}
}
