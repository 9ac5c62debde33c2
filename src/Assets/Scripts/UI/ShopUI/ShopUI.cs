/*
 * Opens and closes the shop window through one TweenTransform and controls two overlay masks. Each
 * Open*UI method activates the window, refreshes the currency labels, raises the first mask and
 * plays the tween forward. It then selects the matching tab button and panel. CloseShopUI plays
 * the tween backwards and, through a finish callback, hides the window and the first mask. Start
 * hides the window 0.8 s after launch.
 */
using UnityEngine;
using System.Collections;

public class ShopUI : MonoBehaviour
{
    public static ShopUI Instance;
    [SerializeField]
    private Transform _targetPos;
    [SerializeField]
    private GameObject _maskObj;
    [SerializeField]
    private GameObject _secondMaskObj;

    /// <summary>
    /// Delegate that CloseShopUI points at closeShopUI by method name.
    /// </summary>
    private EventDelegate eventDel = new EventDelegate();

    [SerializeField]
    private TweenTransform mTweenTran;

    void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        if (!mTweenTran)
        {
            Debug.LogError("TweenScale or TweenPosition is null ! ");
        }
        // Waits 0.8 s before hiding the window at startup.
        yield return new WaitForSeconds(0.8f);
        mTweenTran.gameObject.SetActive(false);
    }

  

    public void CloseShopUI()
    {
        eventDel.target = this;
        eventDel.methodName = "closeShopUI";
        // Adds the close callback; the Open methods clear it again so a later forward play does
        // not hide the window.
        mTweenTran.onFinished.Add(eventDel);
        mTweenTran.PlayReverse();

        StartCoroutine(delayDisplayZombies());
    }

	IEnumerator delayDisplayZombies(){
		yield return new WaitForSeconds(0.5f);
        
	}

    /// <summary>
    /// Reached only from the tween finish event, after the reverse animation ends.
    /// </summary>
    private void closeShopUI()
    {
        mTweenTran.gameObject.SetActive(false);
        CloseFirstMask();
    }

    public void OpenGiftBagUI()
    {
        mTweenTran.gameObject.SetActive(true);
        DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
        OpenFirstMask();
        // Clears finish handlers before playing forward, so a pending close callback cannot hide
        // the window.
        mTweenTran.onFinished.Clear();
        mTweenTran.PlayForward();
        ShopBtnMgr.Instance.ClickGiftBagBtn();
        ShopUIPanelMgr.Instance.OpenGiftBagPanel();
        // The labels are refreshed both before and after the tab and panel switch.
        DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
    }

    public void OpenCoinUI()
    {
        mTweenTran.gameObject.SetActive(true);
        DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
        OpenFirstMask();
        mTweenTran.onFinished.Clear();
        mTweenTran.PlayForward();

        ShopBtnMgr.Instance.ClickCoinBtn();
        ShopUIPanelMgr.Instance.OpenCoinPanel();
        DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
    }

    public void OpenStaminaUI()
    {
        mTweenTran.gameObject.SetActive(true);
        DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
        OpenFirstMask();
        mTweenTran.onFinished.Clear();
        mTweenTran.PlayForward();

        ShopBtnMgr.Instance.ClickStaminaBtn();
        ShopUIPanelMgr.Instance.OpenStaminaPanel();
        DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
    }

    public void OpenPropertyUI()
    {
        mTweenTran.gameObject.SetActive(true);
        DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
        OpenFirstMask();
        mTweenTran.onFinished.Clear();
        mTweenTran.PlayForward();

        ShopBtnMgr.Instance.ClickPropertyBtn();
        ShopUIPanelMgr.Instance.OpenPropertyPanel();
        DiamondCoinMgr.Instance.RefreshShopCoinAndDiamond();
    }

    /// <summary>
    /// Raises both masks but does not play the window tween; BackpackMgr shows the backpack itself.
    /// </summary>
    public void OpenBackpackUI()
    {
        OpenFirstMask();
        OpenSecondMask();
        BackpackMgr.Instance.OpenBackpackUI();
    }

    public void OpenFirstMask()
    {
        _maskObj.SetActive(true);
    }

    public void CloseFirstMask()
    {
        _maskObj.SetActive(false);
    }

    public void OpenSecondMask()
    {
        _secondMaskObj.SetActive(true);
    }

    public void CloseSecondMask()
    {
        _secondMaskObj.SetActive(false);
    }
 
}
