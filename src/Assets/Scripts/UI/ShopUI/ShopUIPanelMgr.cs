/*
 * Switches the shop's four content panels so that only one is active. Start caches the UIGrid
 * found under each panel and logs errors when a panel or the property grid is missing. Each
 * Open*Panel method hides all four panels and then activates the requested one.
 */
using System.Collections;
using UnityEngine;

public class ShopUIPanelMgr : MonoBehaviour {
    public static ShopUIPanelMgr Instance;

    [SerializeField]
	private GameObject _giftBagObj;
    [SerializeField]
	private GameObject _propertyObj;
    [SerializeField]
	private GameObject _coinObj;
    [SerializeField]
	private GameObject _staminaObj;

    private UIGrid giftUiGrid;
    private UIGrid propertyUIGrid;
    private UIGrid coinUIGrid;
    private UIGrid staminaUIGrid;

    void Awake(){
        Instance = this;
    }

	void Start () {
        if(!_giftBagObj || 
            !_propertyObj || 
            !_coinObj ||
            !_staminaObj)
        {
            Debug.LogError("礼包，道具，金币，体力中有对象为空！");
        }

        // GetComponentInChildren returns null when no UIGrid is found; only the property grid is
        // checked below.
        giftUiGrid = _giftBagObj.GetComponentInChildren<UIGrid>();
        propertyUIGrid = _propertyObj.GetComponentInChildren<UIGrid>();
        coinUIGrid = _coinObj.GetComponentInChildren<UIGrid>();
        staminaUIGrid = _staminaObj.GetComponentInChildren<UIGrid>();
        if (!propertyUIGrid)
        {
            Debug.LogError("KKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKK");
        }
	}

	/// <summary>
	/// Shared by every Open method, so switching tabs never leaves two panels active.
	/// </summary>
	private void closeAllPanel(){
    	_giftBagObj.SetActive(false);
		_propertyObj.SetActive(false);
		_coinObj.SetActive(false);
		_staminaObj.SetActive(false);
	}

	public void OpenGiftBagPanel(){
		closeAllPanel();
		_giftBagObj.SetActive(true);
    }

    public void OpenPropertyPanel(){
		closeAllPanel();
		_propertyObj.SetActive(true);
        
    }

    /// <summary>
    /// After half a second, asks the property grid to lay out its items again.
    /// </summary>
    IEnumerator llll()
    {
        yield return new WaitForSeconds(0.5f);
        propertyUIGrid.Reposition();
    }

    public void OpenCoinPanel(){
      	closeAllPanel();
		_coinObj.SetActive(true);
    }

    public void OpenStaminaPanel()
    {
        closeAllPanel();
		_staminaObj.SetActive(true);
    }


}
