/*
 * Runs the store screen, which can open one of three frames: gold, tools or hearts. Opening a
 * frame swaps the tab visuals and slides the shared MainAnimTw from that frame's start transform
 * to Tweento. mActiveType records which frame is open, so tapping the same tab again plays the
 * tween in reverse and returns to Default. The Go button plays a heart-spending animation if
 * hearts remain. StartGame then hands control to GameOver and hides the store. The purchase
 * handlers refresh the displays and show a store notification.
 */
using UnityEngine;

public class UISTore : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake. The last store to wake wins, and other scripts reach the store through
    /// this field.
    /// </summary>
    public static UISTore Instance;
    [SerializeField]
    private TweenPosition ReduceoneHeartTw;

    /// <summary>
    /// Default means no frame is open.
    /// </summary>
    public enum FramType
    {
        GOLD,
        TOOLS,
        HEARTS,
        Default
    }

    [HideInInspector]
    public FramType mActiveType = FramType.Default;

    /// <summary>
    /// Each tab has an Active/DisActive pair. ActiveFrame shows exactly one transform of each pair.
    /// </summary>
    [SerializeField]
    private Transform toolsActive;
    [SerializeField]
    private Transform toolsDisActive;

    [SerializeField]
    private Transform GoldActive;
    [SerializeField]
    private Transform GoldDisActive;

    [SerializeField]
    private Transform HeartActive;
    [SerializeField]
    private Transform HeartDisActive;

    [SerializeField]
    private UILabel GoldLabel;

    /// <summary>
    /// Start transforms for the hearts, tools and gold frames. Tweento is the shared end position.
    /// </summary>
    [SerializeField]
    private Transform PlayTimeFr;
    [SerializeField]
    private Transform GemsFr;
    [SerializeField]
    private Transform GoldFr;
    [SerializeField]
    private Transform Tweento;
    [SerializeField]
    private TweenTransform MainAnimTw;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenZombieSelectUI()
    {
        ZombieSelect.Instance.ActiveZombieSelect();
    }

    public void OpenKangxingUI()
    {
        Kangxing.Instance.ActiveKangxingUI();
    }
    public void OpenArmySetUI()
    {
        ArmySet.Instance.ActiveArmySetUI();
    }

    public void UIGoBtnMsg()
    {
        // A second tap while the tween is running is ignored, so the animation is never restarted
        // midway.
        if (PlayerDataMgr.PlayerHearts > 0 && !ReduceoneHeartTw.enabled)
        {
            PlayReduceHeartAnim();
        }
    }


    public void PlayReduceHeartAnim()
    {
        // The tween is reset so it always plays from the start. Scale goes back to 1 because
        // StartGame shrinks the icon to 0.001.
        ReduceoneHeartTw.ResetToBeginning();
        ReduceoneHeartTw.transform.localScale = new Vector3(1, 1, 1);
        ReduceoneHeartTw.Play(true);
    }

    /// <summary>
    /// Starts the game through GameOver, hides the store, then shrinks the heart icon to near zero
    /// so it stays hidden until PlayReduceHeartAnim restores it.
    /// </summary>
    public void StartGame()
    {

        GameOver.Instance.PlayGame();
        gameObject.SetActive(false);
        ReduceoneHeartTw.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
    }
    void OnEnable()
    {
        // Refreshes gold every time the store is shown.
        freshGold();
    }

    public void freshGold()
    {
    }

    public void FreshHeart()
    {
        OfflineReward.Instance.FreshPlayTimes();
    }

    /// <summary>
    /// Closes the friends and role-info panels first so they don't overlap the frame. Example: with
    /// HEARTS open, tapping gold tweens forward from GoldFr and sets GOLD. Tapping gold again
    /// reverses the tween and sets Default.
    /// </summary>
    public void ActiveGold()
    {
        if (FriendsBtnHandle.Instance.isOpen)
        {
            FriendsBtnHandle.Instance.CloseFriendUI();
        }
        if (RoleInfoUIControl.Instance.IsOpen)
        {
            RoleInfoUIControl.Instance.CloseRoleInfoUI();
        }
        if (mActiveType != FramType.GOLD)
        {
            // The tween's object is reactivated before use, and the tabs are switched before the
            // slide starts.
            MainAnimTw.gameObject.SetActive(true);
            ActiveFrame(FramType.GOLD);
            MainAnimTw.from = GoldFr;
            MainAnimTw.to = Tweento;
            MainAnimTw.PlayForward();
            mActiveType = FramType.GOLD;
        }
        else
        {
            // Reverses toward the from set by the last open. With the state at Default, the next
            // tap on any tab opens its frame.
            MainAnimTw.PlayReverse();
            mActiveType = FramType.Default;
        }
    }
    /// <summary>
    /// Same toggle as ActiveGold, but starting from GemsFr.
    /// </summary>
    public void ActiveTools()
    {
        if (FriendsBtnHandle.Instance.isOpen)
        {
            FriendsBtnHandle.Instance.CloseFriendUI();
        }
        if (RoleInfoUIControl.Instance.IsOpen)
        {
            RoleInfoUIControl.Instance.CloseRoleInfoUI();
        }
        if (mActiveType != FramType.TOOLS)
        {
            MainAnimTw.gameObject.SetActive(true);
            ActiveFrame(FramType.TOOLS);
            MainAnimTw.from = GemsFr;
            MainAnimTw.to = Tweento;
            MainAnimTw.PlayForward();
            mActiveType = FramType.TOOLS;
        }
        else
        {
            MainAnimTw.PlayReverse();
            mActiveType = FramType.Default;
        }
    }
    /// <summary>
    /// Same toggle as ActiveGold, but starting from PlayTimeFr.
    /// </summary>
    public void ActiveHearts()
    {
        if (FriendsBtnHandle.Instance.isOpen)
        {
            FriendsBtnHandle.Instance.CloseFriendUI();
        }
        if (RoleInfoUIControl.Instance.IsOpen)
        {
            RoleInfoUIControl.Instance.CloseRoleInfoUI();
        }
        if (mActiveType != FramType.HEARTS)
        {
            MainAnimTw.gameObject.SetActive(true);
            ActiveFrame(FramType.HEARTS);
            MainAnimTw.from = PlayTimeFr;
            MainAnimTw.to = Tweento;
            MainAnimTw.PlayForward();
            mActiveType = FramType.HEARTS;
        }
        else
        {
            MainAnimTw.PlayReverse();
            mActiveType = FramType.Default;
        }
    }

    /// <summary>
    /// Closes whichever frame is open, with no tab check.
    /// </summary>
    public void DisAbleFrame()
    {
        MainAnimTw.PlayReverse();
        mActiveType = FramType.Default;
    }

    /// <summary>
    /// The chosen tab's Active transform gets scale 1 and is enabled, while its DisActive is shrunk
    /// and disabled. The other two tabs get the opposite. Default matches no case, so nothing
    /// changes.
    /// </summary>
    void ActiveFrame(FramType type)
    {
        switch (type)
        {
            case FramType.GOLD:
                {
                    GoldActive.localScale = new Vector3(1, 1, 1);
                    GoldDisActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    GoldDisActive.gameObject.SetActive(false);
                    GoldActive.gameObject.SetActive(true);

                    HeartActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    HeartDisActive.localScale = new Vector3(1, 1, 1);
                    HeartDisActive.gameObject.SetActive(true);
                    HeartActive.gameObject.SetActive(false);

                    toolsActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    toolsDisActive.localScale = new Vector3(1, 1, 1);
                    toolsActive.gameObject.SetActive(false);
                    toolsDisActive.gameObject.SetActive(true);
                }
                break;
            case FramType.HEARTS:
                {
                    HeartActive.localScale = new Vector3(1, 1, 1);
                    HeartDisActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    HeartActive.gameObject.SetActive(true);
                    HeartDisActive.gameObject.SetActive(false);

                    GoldActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    GoldDisActive.localScale = new Vector3(1, 1, 1);
                    GoldActive.gameObject.SetActive(false);
                    GoldDisActive.gameObject.SetActive(true);

                    toolsActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    toolsDisActive.localScale = new Vector3(1, 1, 1);
                    toolsActive.gameObject.SetActive(false);
                    toolsDisActive.gameObject.SetActive(true);
                }
                break;
            case FramType.TOOLS:
                {
                    toolsActive.localScale = new Vector3(1, 1, 1);
                    toolsDisActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    toolsActive.gameObject.SetActive(true);
                    toolsDisActive.gameObject.SetActive(false);

                    GoldActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    GoldDisActive.localScale = new Vector3(1, 1, 1);
                    GoldActive.gameObject.SetActive(false);
                    GoldDisActive.gameObject.SetActive(true);

                    HeartActive.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                    HeartDisActive.localScale = new Vector3(1, 1, 1);
                    HeartActive.gameObject.SetActive(false);
                    HeartDisActive.gameObject.SetActive(true);
                }
                break;
        }

    }

    /// <summary>
    /// The three gold handlers have identical bodies: refresh gold, then show the notification.
    /// </summary>
    public void BuyGold1()
    {
        freshGold();
        StoreNtf.Instance.ActiveStoreNtf();
    }
    public void BuyGold2()
    {
        freshGold();
        StoreNtf.Instance.ActiveStoreNtf();
    }
    public void BuyGold3()
    {
        freshGold();
        StoreNtf.Instance.ActiveStoreNtf();
    }


    public void BuyHeart1()
    {
        // Adds 10 hearts before FreshHeart runs, so the refreshed display includes them.
        PlayerDataMgr.Instance.AddStaticData(Datatype.Heart, 10);
        FreshHeart();
        StoreNtf.Instance.ActiveStoreNtf();
    }
}
