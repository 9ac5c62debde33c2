/*
 * Drives the leaderboard panel: it opens and closes the rank window, switches between the friend
 * and world tabs, and fills the player's own row from a MySelfData snapshot. InitMySlefData stores
 * that snapshot, and FriendRank and WordRank later redraw the own row from it once HasData is set.
 * Each redraw picks either FriendRank or WordRank as the displayed rank. The panel also keeps the
 * IDs of players already sent a friend request, so that RankItem rows can grey out their
 * add-friend button across list refreshes. Opening the panel and its back and next buttons also
 * toggle MainMenu page buttons, and the online build may pop an introduction or gift window at
 * random.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankMgr : MonoBehaviour
{
    public GameObject backGround;
    public GameObject mTwS;

    /// <summary>
    /// Set in Awake; other scripts such as RankItem reach the panel through this, so it points at
    /// whichever instance woke last.
    /// </summary>
    public static RankMgr Instance;

    public UISprite HybSprite;
    public UISprite WordbSprite;

    public GameObject mFriendRankObj;
    public GameObject mWordRankObj;

    public GameObject MyselfItem;
    public UILabel NetMsgLabel;

    /// <summary>
    /// Selects whether the own row shows the friend rank or the world rank; Start sets it to false,
    /// so the world rank is the default.
    /// </summary>
    [HideInInspector]
    public bool FriendRankEnabled = true;

    /// <summary>
    /// Latest own-player snapshot passed to InitMySlefData; its HasData flag decides whether a tab
    /// switch can redraw the own row.
    /// </summary>
    private MySelfData _MyselfData;


    /// <summary>
    /// IDs of players sent a friend request; AddFriendReqId keeps it free of duplicates, and Start
    /// clears it.
    /// </summary>
    [SerializeField]
    private List<string> FriendRequestList = new List<string>();
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        FriendRankEnabled = false;
        _MyselfData.HasData = false;
        ClearFriendReqId();
    }
    [SerializeField]
    private ScrollViewRankMgr ScrollViewRank;


    public GameObject TTRankObj;


    void OnEnable()
    {
        // The tutorial tip is hidden every time the panel is enabled; only ShowRankTT brings it
        // back.
        TTRankObj.SetActive(false);
        if (!GameManger.IsNoneNetVersion)
        {
            if (TaskUIMgr.Instance)
            {
                TaskUIMgr.Instance.RefreshTashFinishedNumLabel();
            }
        }
        else
        {
            if (FunctionMgr.Instance)
            {
                FunctionMgr.Instance.ShowFunctionNew();
            }
        }
    }

    /// <summary>
    /// In the online build this shows the panel and opens the "my rank" view, which requests its
    /// data. Random.Range(1, 4) on ints excludes the upper bound, so PopWindId is 1, 2 or 3. Id 1
    /// lets this method show a popup now, id 2 leaves it to NextBtnMsg, and id 3 shows none.
    /// </summary>
    public void OpenRankNewUI()
    {
        if (!GameManger.IsNoneNetVersion)
        {
            mTwS.gameObject.SetActive(true);
            ScrollViewRank.OpenMyRankScrollView();
            MainMenu.IsDisPlayRank = true;
            MainMenu.PopWindId = UnityEngine.Random.Range(1, 4);

            if (MainMenu.PopWindId == 1 && !TutorialMgr.Instance.IsTutorial)
            {
                // Random.Range(1, 10) yields 1..9, and modulo 3 maps 1, 4, 7 to 1, maps 2, 5, 8 to
                // 2, and maps 3, 6, 9 to 0, so each branch has a 3 in 9 chance; the gift window is
                // the third branch.
                int random = UnityEngine.Random.Range(1, 10) % 3;
                if (random == 1)
                {
                    if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character, false))
                    {
                        return;
                    }
                }
                else if (random == 2)
                {
                    if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet, false))
                    {
                        return;
                    }
                }
                else
                {
                    Gift.Instance.OpenRandomGiftUI(false);
                    return;
                }
            }
        }
        else
        {
            FunctionMgr.Instance.ShowFunctionNew();
        }
    }

    /// <summary>
    /// Waits the given number of seconds before asking NetWorkMgr for the player's rank list.
    /// </summary>
    IEnumerator loadMyRankData(float time)
    {
        yield return new WaitForSeconds(time);
        NetWorkMgr.Instance.GetMyRankList();
    }
    public void CloseRankNewUI()
    {
        if (!GameManger.IsNoneNetVersion)
        {
            mTwS.gameObject.SetActive(false);
        }
        else
        {
            FunctionMgr.Instance.HideFunctionNew();
        }
    }

    IEnumerator LoadData()
    {
        yield return new WaitForSeconds(0.3f);
    }
    /// <summary>
    /// Shows the network message label with the given text; HideNtf hides it again.
    /// </summary>
    public void InfoNtf(string Ntf)
    {
        NetMsgLabel.gameObject.SetActive(true);
        NetMsgLabel.text = Ntf;
        Debug.LogError("XX)000000---------------");
    }

    public void HideNtf()
    {
        NetMsgLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Keeps the snapshot for later tab switches, then builds a FriendItemData with the friend or
    /// world rank, according to FriendRankEnabled, and hands it to the MyFriendItem on MyselfItem.
    /// </summary>
    public void InitMySlefData(MySelfData data)
    {

        _MyselfData = data;
        if (FriendRankEnabled)
        {
            FriendItemData item = new FriendItemData();
            item.Rank = data.FriendRank;
            item.NickName = data.NickName;
            item.ID = data.ID;
            item.HeadImageId = data.HeadImageId;
            item.AchieveMent = data.AchieveMent;
            MyselfItem.gameObject.GetComponent<MyFriendItem>().InitItem(item);
        }
        else
        {
            FriendItemData item = new FriendItemData();
            item.Rank = data.WordRank;
            item.NickName = data.NickName;
            item.ID = data.ID;
            item.HeadImageId = data.HeadImageId;
            item.AchieveMent = data.AchieveMent;
            MyselfItem.gameObject.GetComponent<MyFriendItem>().InitItem(item);
        }
    }

    public void DisActiveRank()
    {
        mTwS.gameObject.SetActive(false);
    }

    /// <summary>
    /// Swaps the two tab sprites, shows the friend list, and then redraws the own row with
    /// FriendRank, but only if a snapshot with data has already arrived.
    /// </summary>
    public void FriendRank()
    {
        HybSprite.spriteName = "hyb1";
        WordbSprite.spriteName = "wordb2";
        mFriendRankObj.gameObject.SetActive(true);
        mWordRankObj.gameObject.SetActive(false);
        FriendRankEnabled = true;
        if (_MyselfData.HasData)
        {
            FriendItemData item = new FriendItemData();
            item.Rank = _MyselfData.FriendRank;
            item.NickName = _MyselfData.NickName;
            item.ID = _MyselfData.ID;
            item.HeadImageId = _MyselfData.HeadImageId;
            item.AchieveMent = _MyselfData.AchieveMent;
            MyselfItem.gameObject.GetComponent<MyFriendItem>().InitItem(item);
        }
    }



    /// <summary>
    /// Mirror of FriendRank for the world list: the opposite sprites are set, and the own row is
    /// redrawn with WordRank.
    /// </summary>
    public void WordRank()
    {
        HybSprite.spriteName = "hyb2";
        WordbSprite.spriteName = "wordb1";
        mFriendRankObj.SetActive(false);
        mWordRankObj.SetActive(true);
        FriendRankEnabled = false;
        if (_MyselfData.HasData)
        {
            FriendItemData item = new FriendItemData();
            item.Rank = _MyselfData.WordRank;
            item.NickName = _MyselfData.NickName;
            item.ID = _MyselfData.ID;
            item.HeadImageId = _MyselfData.HeadImageId;
            item.AchieveMent = _MyselfData.AchieveMent;
            MyselfItem.gameObject.GetComponent<MyFriendItem>().InitItem(item);
        }
    }

    /// <summary>
    /// Empties both rank lists through their own managers; the own-row snapshot is left as it is.
    /// </summary>
    public void ClearRankData()
    {
        WordRankMgr.Instance.ClearItem();
        FriendRanMgr.Instance.ClearItem();
    }

    /// <summary>
    /// Adding an ID that is already present does nothing, so each player appears at most once.
    /// </summary>
    public void AddFriendReqId(string Id)
    {
        if (!FriendRequestList.Contains(Id))
        {
            FriendRequestList.Add(Id);
        }
    }

    /// <summary>
    /// Removing an ID that is not present does nothing.
    /// </summary>
    public void RemoveFriendReqId(string Id)
    {
        if (FriendRequestList.Contains(Id))
        {
            FriendRequestList.Remove(Id);
        }
    }

    public void ClearFriendReqId()
    {
        FriendRequestList.Clear();
    }


    /// <summary>
    /// Queried by RankItem when a row is built and when its add-friend button is pressed.
    /// </summary>
    public bool FriendReqHasSend(string Id)
    {
        return FriendRequestList.Contains(Id);
    }


    /// <summary>
    /// Closes the panel and returns the main menu to its first page: function UI, zombie display
    /// and mode buttons are shown, IsDisPlayRank is cleared, and the first-page button set is
    /// selected before MainMenu.BackRank runs.
    /// </summary>
    public void BackBtnMsg()
    {
        CloseRankNewUI();
        FunctionMgr.Instance.ShowFunctionNew();

        MainMenu.Instance.ZombieShowObj.SetActive(true);
        MainMenu.Instance.CGandTiaozhanBtnObj.SetActive(true);

        MainMenu.IsDisPlayRank = false;
        MainMenu.Instance.SFPageBtn_P_CG.SetActive(false);
        MainMenu.Instance.SFPageBtn_P_TZ.SetActive(false);
        MainMenu.Instance.FPageBtn_P.SetActive(true);

        MainMenu.Instance.BackRank();
    }

	/// <summary>
	/// 排行榜下一步
	/// </summary>
    public void NextBtnMsg()
    {
        // Closing comes first; after that the role selection screen is shown with the
        // SFPageBtn_P_CG button set.
        CloseRankNewUI();
        MainMenu.Instance.SFPageBtn_P_CG.SetActive(true);
        MainMenu.Instance.SFPageBtn_P_TZ.SetActive(false);
        MainMenu.Instance.FPageBtn_P.SetActive(false);

        MainMenu.Instance.ShowroleSelect();
        MainMenu.IsDisplayRolePet = true;

        // During the tutorial, only the Rank step reacts: it hides the tip and advances the
        // tutorial, and no popup is shown.
        if (TutorialMgr.Instance.IsTutorial)
        {
            if (TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.Rank)
            {
                HideRankTT();
                TutorialMgr.Instance.NextStep();
            }
        }
        else
        {
            // PopWindId 2 was drawn in OpenRankNewUI, which reserves the popup for this step; the
            // same 3-in-9 split chooses the character intro, the pet intro or the gift window.
            if (MainMenu.PopWindId == 2)
            {
                int random = UnityEngine.Random.Range(1, 10) % 3;
                if (random == 1)
                {
                    if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character, false))
                    {
                        return;
                    }
                }
                else if (random == 2)
                {
                    if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet, false))
                    {
                        return;
                    }
                }
                else
                {
                    Gift.Instance.OpenRandomGiftUI(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows the tutorial tip on the rank panel; NextBtnMsg hides it once the tutorial moves past
    /// the Rank step.
    /// </summary>
    public void ShowRankTT()
    {
        TTRankObj.SetActive(true);
    }

    public void HideRankTT()
    {
        TTRankObj.SetActive(false);
    }
}
