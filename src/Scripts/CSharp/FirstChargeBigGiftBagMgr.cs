/*
 * Opens and closes a first-charge gift panel with a mask behind it; closing reverses the
 * TweenTransform, and its onFinished callback hides both the mask and the panel. BuyHandle credits
 * the bundle into ShopData, refreshes the shop display, stops the entry screen showing the bag and
 * closes the panel.
 */
using UnityEngine;
using MountClasses;

public class FirstChargeBigGiftBagMgr : MonoBehaviour 
{
	public static FirstChargeBigGiftBagMgr Instance;
	
	[SerializeField]
	GameObject Mask;

	[SerializeField]
	TweenTransform childTT;

	private EventDelegate ed = new EventDelegate ();

	void Awake ()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		ed.target = this;
		ed.methodName = "closeTheMask";

        childTT.gameObject.SetActive(false);
	}

	public  void OpenFirstChargeBigGiftBagUI() {
		openTheMask ();

		childTT.gameObject.SetActive (true);
		childTT.onFinished.Clear ();
		childTT.PlayForward ();
	}

	public void CloseFirstChargeBigGiftBag() {
		childTT.onFinished.Add (ed);
		childTT.PlayReverse ();
	}

	public void BuyHandle() {
		// Grants 2000 coins, 20 diamonds and 2 each of the other three items.
		firstGiftBagBuy (2000,20,2,2,2);
		ShopBtnHandle.Instance.RefreshCoinDiamondStaminaData ();
		EnterGameUIMgr.Instance.NoShowFirstGiftBag ();
		CloseFirstChargeBigGiftBag ();
	}

	void firstGiftBagBuy(int coins, int diamonds,int tVirus, int virusPrototypes, int shoes) {
		ShopData.Instance.AddCoins (coins);
		ShopData.Instance.AddDiamondNum (diamonds);
		ShopData.Instance.AddTVirus (tVirus);
		ShopData.Instance.AddVirusPrototype (virusPrototypes);
		ShopData.Instance.AddSPeedShoe (shoes);
	}

	void openTheMask () {
		Mask.SetActive (true);
	}

	void closeTheMask () {
		Mask.SetActive (false);
		childTT.gameObject.SetActive (false);
	}


}
