/*
 * Runs a popup that shows either one of three gift panels or the gift shop panel behind a mask,
 * animated by a scale tween, and applies the rewards when a gift payment succeeds. ShowGift,
 * OpenRandomGiftUI and OpenGiftUI turn on the mask and the tween object, pick the visible panel
 * and play the tween forward. closeGiftUI plays the tween in reverse and registers Close to run
 * when it finishes. PlayerDataMgr.Instance.IsAllowExit is false while a popup opened here is up,
 * and Close sets it back to true. Whether the unlimited-play gift is owned is loaded from SPPrefs
 * in Awake, and once owned it is never picked by the random gift choice.
 */
using UnityEngine;

public class Gift : MonoBehaviour
{
    [SerializeField]private TweenScale ts;
    [SerializeField]private GameObject firstMask;

    /// <summary>
    /// Index 0 is the newer gift, 1 the unlimited-play gift and 2 the tool gift, matching
    /// ShowNewerGift, ShowinfinitPlayGift and SHowToolGift.
    /// </summary>
    public GameObject[] GiftArray = new GameObject[3];
    public static Gift Instance;
    public GameObject GiftShop;
    /// <summary>
    /// Only ShowGift with ID 1 sets this to true. Close reads it to decide whether it may offer a
    /// heart purchase.
    /// </summary>
    private bool NeedShowHeartPurchase;
    [SerializeField]
    private TweenTransform HeartTweent;

    [SerializeField]
    private UILabel newerBigGiftLab;
    [SerializeField]
    private UIButton newerBigGiftBtn;

    public UILabel InfinitPlayLabel1,InfinitPlayLabel2;
    public bool IsInfinitPlay;
    public Transform HeartTo1, HeartTo2;
    /// <summary>
    /// One delegate is reused for every close. closeGiftUI sets its target and method name each
    /// time before adding it.
    /// </summary>
    private EventDelegate evt = new EventDelegate();
    void Awake()
    {
        Instance = this;
        // The stored value 1 means the gift was bought, and any other value counts as not bought.
        int IsInfinit = SPPrefs.GetInt("InfinitPlay", 0);
        if (IsInfinit == 1)
        {
            IsInfinitPlay = true;
        }
        else
        {
            IsInfinitPlay = false;
        }
    }

	// Use this for initialization
	void Start () {
        // Hides the mask and the tween object so the popup starts closed, whatever state the scene
        // was saved in.
        if(firstMask.activeSelf)
        {
            firstMask.SetActive(false);
        }
        if(this.ts.gameObject.activeSelf)
        {
            this.ts.gameObject.SetActive(false);
        }
        // The purchase flag is a string, where "1" means bought. The button and label are switched
        // to their purchased state here, the same way the success handler does.
        if(PlayerDataMgr.Instance.IsBuyNewerBigGift == "1")
        {
            newerBigGiftBtn.gameObject.SetActive(false);
            newerBigGiftLab.text = "已购买";
            newerBigGiftBtn.isEnabled = false;
        }
	}
    public void HideHeart()
    {
        HeartTweent.transform.parent.gameObject.SetActive(false);
    }
    void OnEnable()
    {
        // Each enable resets the popup so that no panel stays visible from an earlier opening.
        GiftShop.SetActive(false);
        for(int i=0;i< GiftArray.Length;i++)
        {
            GiftArray[i].SetActive(false);
        }
    }
    /// <summary>
    /// During the tutorial this plays MainMenu's tutorial heart tween. Otherwise the local heart
    /// tween flies to HeartTo1 in CG mode or to HeartTo2 in WJ and ZW modes, and any other mode
    /// keeps the previous target. The sound plays in both cases.
    /// </summary>
    public void ShowHeartReduce()
    {
        if (TutorialMgr.Instance.IsTutorial)
        {
            MainMenu.Instance.TtHeartTween.transform.parent.gameObject.SetActive(true);
            MainMenu.Instance.TtHeartTween.ResetToBeginning();
            MainMenu.Instance.TtHeartTween.PlayForward();
        }
        else
        {
            HeartTweent.transform.parent.gameObject.SetActive(true);
            if(MainMenu.Instance._CurrentModel==GameMode.CG)
            {
                HeartTweent.to = HeartTo1;
            }else if(MainMenu.Instance._CurrentModel == GameMode.WJ|| MainMenu.Instance._CurrentModel == GameMode.ZW)
            {
                HeartTweent.to = HeartTo2;
            }
            HeartTweent.ResetToBeginning();
            HeartTweent.PlayForward();
        }
        SoundManager.Instance.PlayOneShot(EffectMusicType.Reduceheart);
    

    }
    private void ShowGftShopUI()
    {
        GiftShop.SetActive(true);
        for (int i = 0; i < GiftArray.Length; i++)
        {
            GiftArray[i].SetActive(false);
        }

    }
    public void ShowNewerGift()
    {
        ShowGift(0);
    }
    public void SHowToolGift()
    {
        ShowGift(2);

    }
    public void ShowinfinitPlayGift()
    {
        ShowGift(1);
    }
    /// <summary>
    /// ID must be a valid GiftArray index (0 to 2), or the array access throws. With NeedDelay set,
    /// the tween waits 0.2 s before it starts.
    /// </summary>
    public void ShowGift(int ID, bool NeedDelay =false)
    {
       
        PlayerDataMgr.Instance.IsAllowExit = false;
        GiftShop.SetActive(false);
        for (int i = 0; i < GiftArray.Length; i++)
        {
            GiftArray[i].SetActive(false);
        }
        GiftArray[ID].SetActive(true);
        PlayerDataMgr.Instance.IsAllowExit = false;
        this.firstMask.SetActive(true);
        this.ts.gameObject.SetActive(true);
        if(NeedDelay)
        {
            ts.delay = 0.2f;
        }
        else
        {
            ts.delay = 0f;
        }
       
        // Clearing drops a Close callback left by a reverse that was interrupted, so this forward
        // play does not close the popup when it finishes.
        this.ts.onFinished.Clear();
        this.ts.PlayForward();
        // Only the unlimited-play gift arms the chance of a heart purchase offer on close.
        if (ID == 1)
        {
            NeedShowHeartPurchase = true;
        }
        else
        {
            NeedShowHeartPurchase = false;
        }

    }
    private void RandomShowGiftUI()
    {
       GiftShop.SetActive(false);
        // Random.Range with ints excludes the maximum, so curIndex is 1 or 2 and gift 0 is never
        // picked here. If unlimited play is owned, a 1 becomes 2, so the tool gift is always the
        // one shown.
        int curIndex = Random.Range(1, 3);
        for (int i = 0; i < GiftArray.Length; i++)
        {
            GiftArray[i].SetActive(false);
        }
        if(IsInfinitPlay && curIndex ==1)
        {
            curIndex = 2;
        }
        GiftArray[curIndex].SetActive(true);
    }
    public void OpenRandomGiftUI(bool mNeedDelay = false)
    {
      
        // When DisplayGift is false, this call shows nothing and only sets the flag. A later call
        // then shows a gift.
        if (PlayerDataMgr.Instance.DisplayGift)
        {
            // As long as the newer gift is unbought, it is shown instead of a random gift.
            if (PlayerDataMgr.Instance.IsBuyNewerBigGift == "0")
            {
                Instance.ShowGift(0,mNeedDelay);
            }
            else
            {
                PlayerDataMgr.Instance.IsAllowExit = false;
                this.firstMask.SetActive(true);

                this.ts.gameObject.SetActive(true);
                RandomShowGiftUI();
                
                this.ts.onFinished.Clear();
                if(mNeedDelay)
                {
                    ts.delay = 0.2f;
                }
                else
                {
                    ts.delay = 0f;
                }
                this.ts.PlayForward();
                // Random gifts never arm the heart offer. This also clears a value left by an
                // earlier ShowGift(1).
                NeedShowHeartPurchase = false;
            }
            
        }
        else
        {
            PlayerDataMgr.Instance.DisplayGift = true;
        }

    }
    public void OpenGiftUI()
    {
        PlayerDataMgr.Instance.IsAllowExit = false;
        this.firstMask.SetActive(true);

        this.ts.gameObject.SetActive(true);
        ShowGftShopUI();
     
        this.ts.onFinished.Clear();
        ts.delay = 0f;
        this.ts.PlayForward();
    }
    /// <summary>
    /// Runs when the reverse tween started by closeGiftUI finishes. The delegate finds it by its
    /// method name.
    /// </summary>
    private void Close()
    {
        firstMask.SetActive(false);
        this.ts.gameObject.SetActive(false);
         if (NeedShowHeartPurchase && PlayerDataMgr.PlayerHearts<5)
        {
            // Random.Range(1, 100) gives 1 to 99. Of these, 33 values are divisible by 3, so the
            // offer appears one time in three, and only when the player has fewer than 5 hearts.
            int n = Random.Range(1, 100) % 3;//三次显示一次
            if (n == 0)
            {
                PurchanseHeart.Instance.ShowPurchaseUI();
            }
        }
        else
        {
            //受到规则限制
        }
       
        PlayerDataMgr.Instance.IsAllowExit = true;
    }
    public void closeGiftUI()
    {
        // An inactive tween object means the popup is already closed, so no reverse is played and
        // no Close is queued.
        if (!ts.gameObject.activeSelf)
        {
            return;
        }
        this.ts.onFinished.Clear();
        evt.target =this;
        evt.methodName = "Close";
        this.ts.AddOnFinished(evt);
        this.ts.PlayReverse();
        
    }
    public void PurchanseNewerGift()
    {
        PayMgr.Instance.StartPay(ProductNameType.NewerBigGift);
        
    }
    public void PurchanseToolsGift()
    {
        PayMgr.Instance.StartPay(ProductNameType.PropBigGift);
    }
    public void PurchansePlayGift()
    {
        // Reads the stored flag directly rather than IsInfinitPlay.
        int IsInfinit = SPPrefs.GetInt("InfinitPlay", 0);
        if (IsInfinit == 1)
        {
            return;//已经购买了就不再购买
        }
        PayMgr.Instance.StartPay(ProductNameType.FreePlayBigGift);
    }


    /// <summary>
    /// Grants 100 gems and 5000 gold, marks the newer gift as bought, unlocks role 3, and swaps the
    /// function buttons to their bought state.
    /// </summary>
    public void PurchanseNewerGiftSuccessHander()
    {
        PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, 100);
        PlayerDataMgr.Instance.AddStaticData(Datatype.Gold, 5000);
        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
        PlayerDataMgr.Instance.IsBuyNewerBigGift = "1";
        newerBigGiftBtn.gameObject.SetActive(false);
        RoleUpgradePetDataMgr.Instance.FreeRole(3);
        newerBigGiftLab.text = "已购买";
        newerBigGiftBtn.isEnabled = false;
        FunctionMgr.Instance.NewerBtn.SetActive(false);
        FunctionMgr.Instance.NewerHasBuyObj.SetActive(true);
    }
    /// <summary>
    /// Adds 20 to each of five tool counts. Each count is stored in SPPrefs under its enum name,
    /// and a missing key counts as 0.
    /// </summary>
    public void PurchanseToolsGiftSuccessHander()
    {
        //兔子、雷达、电池、U病毒、翅膀
        int Num1 = SPPrefs.GetInt(ToolsInshopType.RainBow.ToString(), 0);
        SPPrefs.SetInt(ToolsInshopType.RainBow.ToString(), Num1 + 20);

        Num1 = SPPrefs.GetInt(ToolsInshopType.DWill.ToString(), 0);
        SPPrefs.SetInt(ToolsInshopType.DWill.ToString(), Num1 + 20);

        Num1 = SPPrefs.GetInt(ToolsInshopType.BigMedical.ToString(), 0);
        SPPrefs.SetInt(ToolsInshopType.BigMedical.ToString(), Num1 + 20);

        Num1 = SPPrefs.GetInt(ToolsInshopType.UViruses.ToString(), 0);
        SPPrefs.SetInt(ToolsInshopType.UViruses.ToString(), Num1 + 20);

        Num1 = SPPrefs.GetInt(ToolsInshopType.RWing.ToString(), 0);
        SPPrefs.SetInt(ToolsInshopType.RWing.ToString(), Num1 + 20);
    }
    /// <summary>
    /// Marks unlimited play as owned in memory, in SPPrefs and in OfflineReward. It then refills
    /// hearts to 5 under the same "PlayerHearts" key that ShopData uses, adds 200 gems, unlocks
    /// role 2 and swaps the buttons to their bought state.
    /// </summary>
    public void PurchansePlayGiftSuccessHander()
    {

        IsInfinitPlay = true;
        SPPrefs.SetInt("InfinitPlay",1);
        OfflineReward.Instance.SetinfinitPlay();
        PlayerDataMgr.PlayerHearts = 5;
        SPPrefs.SetInt("PlayerHearts", PlayerDataMgr.PlayerHearts);
        InfinitPlayLabel1.text = "已购买";
        InfinitPlayLabel2.text = "已购买";

        PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, 200);
        RoleUpgradePetDataMgr.Instance.FreeRole(2);

        FunctionMgr.Instance.InfinitPlayBtn.SetActive(false);
        FunctionMgr.Instance.InfinitPlayHasBuyObj.SetActive(true);

        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
    }
}
