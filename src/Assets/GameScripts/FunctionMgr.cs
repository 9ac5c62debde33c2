/*
 * Drives a menu panel of purchase and feature buttons. Each time the panel is enabled or shown, it
 * asks NetWorkMgr to check for new info and swaps each purchasable button for its already-bought
 * marker, based on saved purchase state. The button handlers only forward to other singletons that
 * open the matching screens. Instance is set in Awake, so other scripts can reach it only after
 * this object has awoken.
 */
using UnityEngine;

public class FunctionMgr : MonoBehaviour
{	
	public static FunctionMgr Instance;
	public GameObject RootObj;
	public GameObject NewerBtn;
	public GameObject InfinitPlayBtn;
	
	public GameObject NewerHasBuyObj;
	public GameObject InfinitPlayHasBuyObj;
	
	public UILabel TsakFinisedLab;
	
	void Awake ()
	{
		Instance = this;
	}
	
	void OnEnable()
	{
		NetWorkMgr.Instance.CheckNewInfo();
		
		Debug.LogError("Buy  buy 0000000000000000000000000000000000");
		
		// The newer gift counts as bought only when the stored flag is exactly the string "1"; any
		// other value keeps the buy button visible.
		if(PlayerDataMgr.Instance.IsBuyNewerBigGift == "1")
		{
			NewerBtn.SetActive(false);
			NewerHasBuyObj.SetActive(true);
		}
		else
		{
			NewerBtn.SetActive(true);
			NewerHasBuyObj.SetActive(false);
		}
		
		// The infinite-play purchase is read from the InfinitPlay pref, where 1 means bought and a
		// missing key defaults to 0.
		if(SPPrefs.GetInt("InfinitPlay",0) == 1)
		{
			InfinitPlayBtn.SetActive(false);
			InfinitPlayHasBuyObj.SetActive(true);
		}
		else
		{
			InfinitPlayBtn.SetActive(true);
			InfinitPlayHasBuyObj.SetActive(false);
		}
		
		
	}
	
	public void OpenVIPUI()
	{
		VIPMgr.Instance.OpenVIPUI(false);
	}
	
	public void OpenToolsGift()
	{
		Gift.Instance.SHowToolGift();
	}
	
	public void OpenNewerGift()
	{
		Gift.Instance.ShowNewerGift();
	}
	
	public void OpenInfinitPlayGift()
	{
		Gift.Instance.ShowinfinitPlayGift();
	}
	
	public void OpenKeFu()
	{
		Kefu.Instance.ActiveKefu();
	}
	
	public void ShowFunctionNew()
	{
		RootObj.SetActive(true);
		NetWorkMgr.Instance.CheckNewInfo();
		
		MainMenu.Instance.CGandTiaozhanBtnObj.SetActive(true);
		MainMenu.Instance.ZombieShowObj.SetActive(true);
		
		if(PlayerDataMgr.Instance.IsBuyNewerBigGift == "1")
		{
			NewerBtn.SetActive(false);
			NewerHasBuyObj.SetActive(true);
		}
		else
		{
			NewerBtn.SetActive(true);
			NewerHasBuyObj.SetActive(false);
		}
		
		if(SPPrefs.GetInt("InfinitPlay",0) == 1)
		{
			InfinitPlayBtn.SetActive(false);
			InfinitPlayHasBuyObj.SetActive(true);
		}
		else
		{
			InfinitPlayBtn.SetActive(true);
			InfinitPlayHasBuyObj.SetActive(false);
		}
		
		// The upgrade tutorial starts only while the IsFirstUpgrade pref is still 0 and the total
		// zombie count is at least 20, so a count of 19 skips it and 20 enters it.
		if(SPPrefs.GetInt("IsFirstUpgrade",0) == 0)
		{
			if(PlayerDataMgr.TotalZombieNum >= 20)
			{
				TutorialMgr.Instance.EnterIntoUpgradeTt();
			}
		}
	}
	
	public void HideFunctionNew()
	{
		RootObj.SetActive(false);
	}
	
	public void OpenTaskUI()
	{
		TaskUIMgr.Instance.ShowTask();
	}
}
