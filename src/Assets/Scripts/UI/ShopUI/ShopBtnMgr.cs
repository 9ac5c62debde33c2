/*
 * Highlights the selected shop tab. Each click first sets all four tab buttons back to their
 * stored unclicked sprite names, then copies the clicked button's pressed sprite into its normal
 * sprite. The result is that exactly one tab looks pressed.
 */
using UnityEngine;

public class ShopBtnMgr : MonoBehaviour
{
    public static ShopBtnMgr Instance;

    [SerializeField]
    private UIButton _giftBagBtn;
    [SerializeField]
    private UIButton _propertyBtn;
    [SerializeField]
    private UIButton _coinBtn;
    [SerializeField]
    private UIButton _staminaBtn;

    /// <summary>
    /// Sprite names each button's normal sprite is reset to by recoverInitState.
    /// </summary>
    private string _giftBagNoClickSpriteStr = "libaobt1";
    private string _propertyNoClickSpriteStr = "daojubt1";
    private string _coinNoClickSpriteStr = "huobibt1";
    private string _staminaNoClickSpriteStr = "tilibt1";

    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
       
    }

    /// <summary>
    /// The reset must come first; otherwise the previously chosen tab would keep its pressed look.
    /// </summary>
    public void ClickGiftBagBtn()
    {
        recoverInitState();
        _giftBagBtn.normalSprite = _giftBagBtn.pressedSprite;
    }

   public void ClickPropertyBtn()
   {
       recoverInitState();
       _propertyBtn.normalSprite = _propertyBtn.pressedSprite;
   }

  public  void ClickCoinBtn()
  {
      recoverInitState();
      _coinBtn.normalSprite = _coinBtn.pressedSprite;
  }

  public void ClickStaminaBtn()
  {
      recoverInitState();
      _staminaBtn.normalSprite = _staminaBtn.pressedSprite;
  }

    /// <summary>
    /// Sets every tab back to its unclicked sprite, whichever one was selected.
    /// </summary>
    private void recoverInitState()
    {
        _giftBagBtn.normalSprite = _giftBagNoClickSpriteStr;
        _propertyBtn.normalSprite = _propertyNoClickSpriteStr;
        _coinBtn.normalSprite = _coinNoClickSpriteStr;
        _staminaBtn.normalSprite = _staminaNoClickSpriteStr;
    }
	
}
