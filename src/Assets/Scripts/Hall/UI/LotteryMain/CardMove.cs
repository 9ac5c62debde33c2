/*
 * Drives the eight treasure-chest cards of the lottery panel. It draws a random reward entry for
 * each card, shows the rewards face up, and chains NGUI tweens that flip every card to its back,
 * slide it to the centre and back, and then make it clickable. OnEnable and RefreshChest fill the
 * faces through setRandomForShowChests and ShowLotteryItem. OpenChest and RefreshChest start
 * rotation chains whose stages hand off through the shared edList delegates, and OpenAllChest
 * charges gems and opens every card at once. Other scripts reach it through the static Instance
 * set in Awake, and button state is toggled on CardContentHandle around each animation.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityTools;

public class CardMove : MonoBehaviour
{
    /// <summary>
    /// Number of reward slots. It sizes ArrayLotteryItem and bounds setRandomForShowChests, and the
    /// list caches below stop at a literal 8, so cardList is expected to hold this many cards.
    /// </summary>
    private const int childCount = 8;
    [SerializeField]
    List<GameObject> cardList = new List<GameObject>();
    /// <summary>
    /// Rotation and position tweens, back sprites and delegates are all kept in cardList order, so
    /// index i in every list refers to the same card.
    /// </summary>
    List<TweenRotation> trList = new List<TweenRotation>();
    List<TweenPosition> tpList = new List<TweenPosition>();
    /// <summary>
    /// Each card's own UISprite, which serves as the card back.
    /// </summary>
    List<UISprite> spriteList = new List<UISprite>();
    /// <summary>
    /// Holds one reusable delegate per card, rebound to a new method at each stage of the flip
    /// chain; the refresh chain also borrows slot 0 for the button callback.
    /// </summary>
    List<EventDelegate> edList = new List<EventDelegate>();
    /// <summary>
    /// Each card's resting local position, captured in Start; moveToCentral tweens from it and
    /// moveToSitu plays that tween back to it.
    /// </summary>
    List<Vector3> tpFromList = new List<Vector3>();
    /// <summary>
    /// Centre target of the slide, which is the parent's local origin.
    /// </summary>
    Vector3 tpTo = Vector3.zero;
    /// <summary>
    /// Rotation range shared by all cards, 0 to -90 degrees about Y. Both quarter-turn starters set
    /// it and the reverse stages reuse it.
    /// </summary>
    Vector3 trFrom;
    Vector3 trTo;
    /// <summary>
    /// Set by OpenChest and RefreshChest. In the refresh chain, the first card to reach
    /// rotateOneHundredEightyGradeForRefresh clears it and takes the button callback, so only one
    /// card does so per refresh.
    /// </summary>
    bool isEnableFunc;
    static Dictionary<string, int> kv;
    public static CardMove Instance;
    public GameObject HintObj;
    public GameObject HintObj2;
    public UILabel LabHint;
    public UILabel LabUseJewelAcount;
    public UISprite SpriteJewel;
    List<UISprite> ListSpriteValue = new List<UISprite>();
    List<UILabel> ListLabelValue = new List<UILabel>();
    int recordRandomLotteryIndex = -1;
    /// <summary>
    /// Chooses between AgainOpenChestFunc and StartOpenChestFunc in RefreshChest; OnEnable resets
    /// it to false.
    /// </summary>
    public bool IsAgainLottery = true;
    /// <summary>
    /// Stays false until the first OpenChest after enabling. OpenChest only re-draws the layout
    /// when this is already true, so the first open keeps the faces that OnEnable showed.
    /// </summary>
    public bool IsStartLottery = false;
    public bool IsOpenAllChest = false;
    void Awake()
    {
        Instance = this;
        initData();
    }

    /// <summary>
    /// Caches each card's reward sprite and count label in card order; these are the lists
    /// ShowLotteryItem writes into. Clearing first keeps a repeated call from doubling them.
    /// </summary>
    void initData()
    {
        ListSpriteValue.Clear();
        ListLabelValue.Clear();
        int count = cardList.Count;
        for (int i = 0; i < count; i++)
        {
            ListSpriteValue.Add(cardList[i].GetComponent<CardItem>().LotterySprite);
            ListLabelValue.Add(cardList[i].GetComponent<CardItem>().LotteryNumLab);
        }
    }

    void OnEnable()
    {
        // The free-lottery state decides which of the two hint objects is visible.
        if (PlayerDataMgr.Instance.IsFreeLottery)
        {
            HintObj.SetActive(false);
            HintObj2.SetActive(true);
        }
        else
        {
            HintObj.SetActive(true);
            HintObj2.SetActive(false);
        }

        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Open, true);
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Refresh, true);

        for (int i = 0; i < cardList.Count; i++)
        {
            // On first activation OnEnable runs before Start, so the back sprites are cached here.
            // The count guard keeps later enables and Start from adding duplicates.
            if (spriteList.Count < 8)
            {
                spriteList.Add(cardList[i].GetComponent<UISprite>());
            }
            // Sets the card face up: the back sprite is hidden while the reward sprite and count
            // label are shown.
            spriteList[i].enabled = false;
            CardItem cd = cardList[i].GetComponent<CardItem>();
            cd.LotterySprite.gameObject.SetActive(true);
            cd.LotteryNumLab.gameObject.SetActive(true);
            cd.LotteryHintLab.gameObject.SetActive(false);
            // Cards stay unclickable until a flip chain ends in CardItem.AllowClick.
            if (cd.GetComponent<BoxCollider>().enabled)
            {
                cd.NoAllowClick();
            }
        }
        // Draws a new entry for each slot, then shuffles the entries onto the cards.
        setRandomForShowChests();
        ShowLotteryItem(ArrayLotteryItem, ListSpriteValue, ListLabelValue);

        CardItem.HaveOpenChestCount = 0;
        IsAgainLottery = false;
        IsStartLottery = false;
        Instance.LabHint.text = "打开宝箱寻宝，本次需要";
        Instance.LabUseJewelAcount.enabled = true;
        Instance.SpriteJewel.enabled = true;
        LabUseJewelAcount.text = "5";
    }

    // Use this for initialization
    void Start()
    {
        // Builds the per-card tween and delegate lists once; the count guards skip lists that are
        // already full.
        for (int i = 0; i < cardList.Count; i++)
        {
            if (trList.Count < 8)
            {
                trList.Add(cardList[i].GetComponent<TweenRotation>());
            }
            if (tpList.Count < 8)
            {
                tpList.Add(cardList[i].GetComponent<TweenPosition>());
            }
            if (spriteList.Count < 8)
            {
                spriteList.Add(cardList[i].GetComponent<UISprite>());
            }
            if (tpFromList.Count < 8)
            {
                tpFromList.Add(cardList[i].transform.localPosition);
            }
            // A quarter turn takes 0.4 s each way and the slide 0.6 s each way, so one card's full
            // OpenChest chain lasts about 0.4+0.4+0.6+0.6 = 2.0 s.
            trList[i].duration = 0.4f;
            tpList[i].duration = 0.6f;
            EventDelegate temp = new EventDelegate();
            // oneShot makes NGUI drop the delegate from onFinished after it fires, which is why
            // each stage rebinds it and adds it again.
            temp.oneShot = true;
            edList.Add(temp);
        }
    }

    /// <summary>
    /// Starts a paid open. It restores the cost display, locks both buttons, resets per-card state
    /// and the shared CardItem counters, and starts the flip chain for all cards.
    /// </summary>
    public void OpenChest()
    {
        CardItem.tempOpenChestIndex = 0;
        Instance.LabHint.text = "打开宝箱寻宝，本次需要";
        Instance.LabUseJewelAcount.enabled = true;
        Instance.SpriteJewel.enabled = true;
        LabUseJewelAcount.text = "5";
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Open, false);
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Refresh, false);
        isEnableFunc = true;
        if (IsStartLottery)
        {
            setRandomForShowChests();
        }
        else
        {
            IsStartLottery = true;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            // Marks every card as not yet opened for this round.
            cardList[i].GetComponent<CardItem>().IsRunALottery = false;
        }
        rotateNinetyGrade();
        CardContentHandle.Instance.StartOpenAllChestFunc();
        List<int> temp = new List<int>();
        for (int i = 0; i < cardList.Count; i++)
        {
            temp.Add(i);
        }
        // Hands CardItem the full index list 0..n-1, which is 0 through 7 for eight cards.
        CardItem.LotteryImgsIndexList = temp;
        CardItem.HaveOpenChestCount = 0;
    }

    /// <summary>
    /// Turns every card from 0 to -90 degrees about Y so it is edge-on. It then queues
    /// changeImgToBack with the card's index passed as a string.
    /// </summary>
    void rotateNinetyGrade()
    {
        trFrom = Vector3.zero;
        trTo = new Vector3(0, -90, 0);
        for (int i = 0; i < trList.Count; i++)
        {
            TweenRotation tr = trList[i];
            tr.from = trFrom;
            tr.to = trTo;
            tr.onFinished.Clear();
            edList[i].target = this;
            edList[i].methodName = "changeImgToBack";
            // parameters[0] is the single string argument of the method named above; the index
            // travels as text and is parsed back with int.Parse.
            edList[i].parameters[0] = new EventDelegate.Parameter(i.ToString());
            tr.onFinished.Add(edList[i]);
            tr.PlayForward();
        }
    }

    /// <summary>
    /// Runs once per card as each quarter turn ends. Every call switches all cards to the back
    /// sprite "xz0" and hides all face content; only the follow-up rotation is specific to the
    /// indexed card.
    /// </summary>
    void changeImgToBack(string index)
    {
        for (int i = 0; i < spriteList.Count; i++)
        {
            spriteList[i].enabled = true;
            spriteList[i].spriteName = "xz0";
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            CardItem tempItem = cardList[i].GetComponent<CardItem>();
            tempItem.LotterySprite.gameObject.SetActive(false);
            tempItem.LotteryNumLab.gameObject.SetActive(false);
            tempItem.LotteryHintLab.gameObject.SetActive(false);
        }
        rotateOneHundredEightyGrade(index);
    }

    /// <summary>
    /// Plays that card's same 0 to -90 tween in reverse, bringing it from edge-on back to 0 degrees
    /// showing its back, then queues moveToCentral.
    /// </summary>
    void rotateOneHundredEightyGrade(string index)
    {
        int tempValue = int.Parse(index);
        TweenRotation tr = trList[tempValue];
        tr.from = trFrom;
        tr.to = trTo;
        tr.onFinished.Clear();
        edList[tempValue].target = this;
        edList[tempValue].methodName = "moveToCentral";
        edList[tempValue].parameters[0] = new EventDelegate.Parameter(index);
        tr.onFinished.Add(edList[tempValue]);
        tr.PlayReverse();
    }

    /// <summary>
    /// Slides the card from its resting position to tpTo, then queues moveToSitu.
    /// </summary>
    void moveToCentral(string index)
    {
        int tempValue = int.Parse(index);
        TweenPosition tp = tpList[tempValue];
        tp.from = tpFromList[tempValue];
        tp.to = tpTo;
        tp.onFinished.Clear();
        edList[tempValue].target = this;
        edList[tempValue].methodName = "moveToSitu";
        edList[tempValue].parameters[0] = new EventDelegate.Parameter(index);
        tp.onFinished.Add(edList[tempValue]);
        tp.PlayForward();
    }

    /// <summary>
    /// Plays the slide back to the resting position. When it ends, it calls AllowClick on that
    /// card's CardItem, which closes the chain for the card.
    /// </summary>
    void moveToSitu(string index)
    {
        int tempValue = int.Parse(index);
        TweenPosition tp = tpList[tempValue];
        tp.onFinished.Clear();
        edList[tempValue].target = cardList[tempValue].GetComponent<CardItem>();
        edList[tempValue].methodName = "AllowClick";
        tp.onFinished.Add(edList[tempValue]);
        tp.PlayReverse();
    }

    /// <summary>
    /// Buys all cards at once at the price shown in LeftCostLab. The price is parsed from the label
    /// text on each use, so the label must hold an integer; after a refresh, EnableButtonFunc sets
    /// it to 144.
    /// </summary>
    public void OpenAllChest()
    {
        CardItem.HaveOpenChestCount = 0;
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Open, false);
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Refresh, false);
        IsOpenAllChest = true;
        // Example: with 100 gems and a price of 144, the shop prompt opens and nothing is spent.
        // The chest buttons stay disabled until LotteryMgr.CloseGoShoppingUI enables them again.
        if (PlayerDataMgr.GemsNum < int.Parse(CardContentHandle.Instance.LeftCostLab.text))
        {
            LotteryMgr.Instance.OpenGoShoppingUI();
            return;
        }
        // The charge is reported and then the gems are spent, both with the same parsed price.
        TalkingDataMgr.Instance.VirtualCoinChargeRequest(VirtualCoinChargeType.Lottery, int.Parse(CardContentHandle.Instance.LeftCostLab.text));
        PlayerDataMgr.Instance.Spend(Datatype.Gems, (int.Parse(CardContentHandle.Instance.LeftCostLab.text)));
        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
        for (int i = 0; i < cardList.Count; i++)
        {
            CardItem tempItem = cardList[i].GetComponent<CardItem>();
            tempItem.RunALottery();
            if (tempItem.GetComponent<BoxCollider>().enabled)
            {
                tempItem.NoAllowClick();
            }
        }
        CardContentHandle.Instance.AgainOpenChestFunc(false);
    }

    /// <summary>
    /// Draws a new layout and runs the refresh chain, which ends face up rather than on the back.
    /// IsStartLottery is cleared so the next OpenChest keeps this layout.
    /// </summary>
    public void RefreshChest()
    {
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Open, false);
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Refresh, false);
        isEnableFunc = true;
        IsStartLottery = false;
        setRandomForShowChests();
        rotateNinetyGradeForRefresh();
        for (int i = 0; i < cardList.Count; i++)
        {
            CardItem tempItem = cardList[i].GetComponent<CardItem>();
            if (tempItem.GetComponent<BoxCollider>().enabled)
            {
                tempItem.NoAllowClick();
            }
        }
        if (IsAgainLottery)
        {
            CardContentHandle.Instance.AgainOpenChestFunc(false);
        }
        else
        {
            CardContentHandle.Instance.StartOpenChestFunc(false);
        }
    }

    /// <summary>
    /// The same quarter turn as rotateNinetyGrade, but it hands off to changeImgForRefresh.
    /// </summary>
    void rotateNinetyGradeForRefresh()
    {
        trFrom = Vector3.zero;
        trTo = new Vector3(0, -90, 0);
        for (int i = 0; i < trList.Count; i++)
        {
            TweenRotation tr = trList[i];
            tr.from = trFrom;
            tr.to = trTo;
            tr.onFinished.Clear();
            edList[i].target = this;
            edList[i].methodName = "changeImgForRefresh";
            edList[i].parameters[0] = new EventDelegate.Parameter(i.ToString());
            tr.onFinished.Add(edList[i]);
            tr.PlayForward();
        }
    }

    /// <summary>
    /// Runs once per card callback. Each call shows the faces of all cards and calls
    /// ShowLotteryItem, which draws a new random card order, so the cards end with the order drawn
    /// by the last callback.
    /// </summary>
    void changeImgForRefresh(string index)
    {
        List<int> temp = new List<int>();
        for (int i = 0; i < cardList.Count; i++)
        {
            spriteList[i].enabled = false;
            CardItem tempItem = cardList[i].GetComponent<CardItem>();
            tempItem.LotterySprite.gameObject.SetActive(true);
            tempItem.LotteryNumLab.gameObject.SetActive(true);
            tempItem.LotteryHintLab.gameObject.SetActive(false);
            temp.Add(i);
        }
        ShowLotteryItem(ArrayLotteryItem, ListSpriteValue, ListLabelValue);
        rotateOneHundredEightyGradeForRefresh(index);
    }


    /// <summary>
    /// Turns the card back from -90 to 0 degrees. The first call while isEnableFunc is set attaches
    /// EnableButtonFunc through delegate slot 0 to this card's tween and raises IsShow, so the
    /// buttons return when that card finishes.
    /// </summary>
    void rotateOneHundredEightyGradeForRefresh(string index)
    {
        int tempValue = int.Parse(index);
        TweenRotation tr = trList[tempValue];
        tr.from = trFrom;
        tr.to = trTo;
        tr.onFinished.Clear();
        if (isEnableFunc)
        {
            isEnableFunc = false;
            edList[0].target = this;
            IsShow = true;
            edList[0].methodName = "EnableButtonFunc";
            tr.onFinished.Add(edList[0]);
        }
        tr.PlayReverse();
    }

    /// <summary>
    /// Re-enables both chest buttons. When IsShow is set or the argument is "1", it also hides the
    /// left label and sets the price label to "144", which OpenAllChest later parses. A null
    /// argument takes only the IsShow path.
    /// </summary>
    public void EnableButtonFunc(string boolValue = "0")
    {
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Open, true);
        CardContentHandle.Instance.IsEnableChestButton(ChestButtonType.Refresh, true);
        if (IsShow || (null != boolValue && boolValue.Equals("1")))
        {
            CardContentHandle.Instance.LeftLabelShow(false);
            IsShow = false;
            CardContentHandle.Instance.LeftCostLab.text = 144f.ToString();
        }
    }




    /// <summary>
    /// Fills each slot with two digits: the slot number 1 to 8, then a variant 1 to 3, since
    /// Random.Range with ints excludes the upper bound. Example: slot index 4 with variant 2 gives
    /// "52". All 24 possible values have a case in ShowLotteryItem.
    /// </summary>
    void setRandomForShowChests()
    {
        for (int i = 0; i < childCount; i++)
        {
            //第一个表示牌的序号 第二个表示那次刷新的循环筛选序号                        
            int randomValue = UnityEngine.Random.Range(1, 4);
            ArrayLotteryItem[i] = (i + 1).ToString() + randomValue;
        }
    }
    #region 显示卡牌翻转的面板内容

    public string[] ArrayLotteryItem = new string[childCount];
    public static int[] LotteryImgsIndexArray = new int[childCount];
    /// <summary>
    /// Raised when the refresh chain attaches EnableButtonFunc and cleared by that method; being
    /// static, it is shared by all instances.
    /// </summary>
    public static bool IsShow = false;
    /// <summary>
    /// Assigns the entries to cards in a random order without repeats, as a pool of card indices
    /// shrinks by one each step. The count comes from the parameter array's length, but entries are
    /// read from the ArrayLotteryItem field. The parameter spriteList shadows the field of card
    /// backs and here means the reward sprites passed in. The pool has cardList.Count indices, so
    /// the array must not be longer.
    /// </summary>
    public void ShowLotteryItem(string[] arrayLotteryItem, List<UISprite> spriteList, List<UILabel> labelList)
    {
        List<int> currentResurveList = new List<int>();
        for (int i = 0; i < cardList.Count; i++)
        {
            currentResurveList.Add(i);
        }
        int tempCount = arrayLotteryItem.Length;
        for (int i = 0; i < tempCount; i++)
        {
            //每次循环都先用随机数选出数组中未筛选过的下标，然后刷新被选中的下标的数值，最后使得下标不被选中
            int randomValue = UnityEngine.Random.Range(0, currentResurveList.Count);            
            // Example: with the pool holding 0..7 and randomValue 5, card i gets slot 5's entry,
            // and index 5 leaves the pool.
            string strValue = ArrayLotteryItem[currentResurveList[randomValue]];
            currentResurveList.RemoveAt(randomValue);
            // Each entry sets a sprite name and count label for card i; an entry with no case
            // would leave that card's previous sprite and text in place.
            switch (strValue)
            {
                #region 显示卡牌翻转的面板内容
                case "11":
                    spriteList[i].spriteName = "10";
                    labelList[i].text = "+200";
                    break;
                case "12":
                    spriteList[i].spriteName = "9";
                    labelList[i].text = "+2";
                    break;
                case "13":
                    spriteList[i].spriteName = "14";
                    labelList[i].text = "+1";
                    break;
                case "21":
                    spriteList[i].spriteName = "10";
                    labelList[i].text = "+400";
                    break;
                case "22":
                    spriteList[i].spriteName = "1";
                    labelList[i].text = "+1";
                    break;
                case "23":
                    spriteList[i].spriteName = "8";
                    labelList[i].text = "+1";
                    break;
                case "31":
                    spriteList[i].spriteName = "9";
                    labelList[i].text = "+6";
                    break;
                case "32":
                    spriteList[i].spriteName = "3";
                    labelList[i].text = "+1";
                    break;
                case "33":
                    spriteList[i].spriteName = "14";
                    labelList[i].text = "+2";
                    break;
                case "41":
                    spriteList[i].spriteName = "10";
                    labelList[i].text = "+500";
                    break;
                case "42":
                    spriteList[i].spriteName = "4";
                    labelList[i].text = "+2";
                    break;
                case "43":
                    spriteList[i].spriteName = "1";
                    labelList[i].text = "+2";
                    break;
                case "51":
                    spriteList[i].spriteName = "8";
                    labelList[i].text = "+2";
                    break;
                case "52":
                    spriteList[i].spriteName = "11";
                    labelList[i].text = "+3次";
                    break;
                case "53":
                    spriteList[i].spriteName = "9";
                    labelList[i].text = "+15";
                    break;
                case "61":
                    spriteList[i].spriteName = "10";
                    labelList[i].text = "+988";
                    break;
                case "62":
                    spriteList[i].spriteName = "13";
                    labelList[i].text = "+3次";
                    break;
                case "63":
                    spriteList[i].spriteName = "7";
                    labelList[i].text = "+1";
                    break;
                case "71":
                    spriteList[i].spriteName = "4";
                    labelList[i].text = "+3";
                    break;
                case "72":
                    spriteList[i].spriteName = "15";
                    labelList[i].text = "+2次";
                    break;
                case "73":
                    spriteList[i].spriteName = "9";
                    labelList[i].text = "+25";
                    break;
                case "81":
                    spriteList[i].spriteName = "6";
                    labelList[i].text = "+4";
                    break;
                case "82":
                    spriteList[i].spriteName = "12";
                    labelList[i].text = "+2次";
                    break;
                case "83":
                    spriteList[i].spriteName = "14";
                    labelList[i].text = "+4";
                    break;
                    #endregion //显示卡牌翻转的面板内容
            }
        }
    }
    


    #endregion 显示卡牌翻转的面板内容
}
