/*
 * Shows a reward popup and credits the reward when the player claims it. ShowReward sets up a
 * single gem or gold reward, and ShowDubleReward sets up a gems-plus-coins pair. Each stores its
 * amounts and sets IsSingleReward, which LingQu later reads to decide what to credit. LingQu
 * credits the player, refreshes the currency display, and refreshes quests if AddFinishedEvt was
 * called. It then either ends a TZ-mode run or, when SetNeedPopIntroduce was called, opens one
 * follow-up popup.
 */
using System;
using UnityEngine;

public class RewardMgr : MonoBehaviour {
    public GameObject Rootobj;
    public UISprite TagSpr;
    public UILabel Numlabel;
    private RewardType _Localtype;
    private int Localnum;

    /// <summary>
    /// Set by AddFinishedEvt and cleared after LingQu refreshes the regular quests, so one refresh
    /// happens per flagged claim.
    /// </summary>
    private bool HasFinishedEvt;

    //双倍领取
    public GameObject DubleRewardObj;

    public UILabel GemsReward1;

    public UILabel CoinsRward2;

    private int D_GemsNum;
    private int D_CoinsNum;

    /// <summary>
    /// Chooses which stored amounts LingQu credits: true uses _Localtype and Localnum, false uses
    /// D_GemsNum and D_CoinsNum.
    /// </summary>
    private bool IsSingleReward = false;

    /// <summary>
    /// Static, so any caller can request the follow-up popup before the claim; LingQu clears it
    /// once it is used.
    /// </summary>
    public static bool NeedShowIntroduce = false;
    public static RewardMgr Instance = null;
	/// <summary>
	/// Resets the static flag and the quest flag each time this component starts, so a request left
	/// over from an earlier instance is dropped.
	/// </summary>
	void Start () {
        Instance = this;
        HasFinishedEvt = false;
        NeedShowIntroduce = false;
	}

    public void SetNeedPopIntroduce()
    {
        NeedShowIntroduce = true;
    }
	

    public void ShowReward(RewardType type, int num)
    {
        IsSingleReward = true;
        DubleRewardObj.SetActive(false);
        TagSpr.gameObject.SetActive(true);

        _Localtype = type;
        Localnum = num;

        Numlabel.text = "X" + num.ToString();
        // Only Gems and Gold choose a sprite; any other type keeps whatever sprite was set last.
        switch (type)
        {
            case RewardType.Gems:
                TagSpr.spriteName = "baoshi";
                break;
            case RewardType.Gold:
                TagSpr.spriteName = "jin~~";
                break;
        }
        Rootobj.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.Reward, 0);
    }

    //双倍奖励
    public void ShowDubleReward(int GemsNum , int CoinsNum)
    {
        D_GemsNum = GemsNum;
        D_CoinsNum = CoinsNum;

        IsSingleReward = false;

        Rootobj.SetActive(true);
        DubleRewardObj.SetActive(true);
        TagSpr.gameObject.SetActive(false);

        GemsReward1.text = "X" + GemsNum.ToString();
       
        CoinsRward2.text = "X" + CoinsNum.ToString();
    }   

    public void AddFinishedEvt()
    {
        HasFinishedEvt = true;
    }

    // On Lingqu button
    public void LingQu()
    {
        // In single mode only Gems and Gold are credited; another RewardType closes the popup
        // without adding anything.
        if (IsSingleReward)
        {
            switch (_Localtype)
            {
                case RewardType.Gems:
                    PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, Localnum);
                    break;
                case RewardType.Gold:
                    PlayerDataMgr.Instance.AddStaticData(Datatype.Gold, Localnum);
                    break;
            }

            Rootobj.SetActive(false);
            MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
            if (HasFinishedEvt == true)
            {
                TaskUIMgr.Instance.RefreshRegularQuest();
                HasFinishedEvt = false;
            }
        }
        else
        {
            Rootobj.SetActive(false);
            PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, D_GemsNum);
            PlayerDataMgr.Instance.AddStaticData(Datatype.Gold, D_CoinsNum);
            MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
            if (HasFinishedEvt == true)
            {
                TaskUIMgr.Instance.RefreshRegularQuest();
                HasFinishedEvt = false;
            }
        }

        // TZ mode takes priority: the run is ended and any pending introduce request stays set for
        // a later claim.
        if (MainMenu.Instance._CurrentModel == GameMode.TZ)
        {
            GameManger._CurrentGameState = GameState.GameOver;
            GameOver.Instance.TZBacktoMain();
        }
        else if (NeedShowIntroduce == true)
        {
            NeedShowIntroduce = false;
            if (PlayerDataMgr.Instance.GetVIPActiveState())
            {
                // Random.Range(0, 10) gives 0 to 9, so the result is 0 for 0, 2, 4, 6 and 8, which
                // opens the gift screen half the time.
                int randnum = UnityEngine.Random.Range(0, 10) % 2;
                if (randnum == 0)
                {
                    Gift.Instance.OpenRandomGiftUI(true);
                }
                else
                {
                    // Random.Range(1, 10) gives 1 to 9. Values 1, 4 and 7 give 1 and show the
                    // Character introduce, while the other six values show the pet introduce.
                    int IDIndex = UnityEngine.Random.Range(1, 10) % 3;

                    switch (IDIndex)
                    {
                        case 1:
                            if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character, false))
                            {
                                return;
                            }
                            break;

                        default:
                            if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet, false))
                            {
                                return;
                            }
                            break;
                    }
                }
            }
            else
            {
                // Players without an active VIP state get the VIP screen instead of a gift or
                // introduce.
                VIPMgr.Instance.OpenVIPUI(true);
            }

            
        }
    }
}
