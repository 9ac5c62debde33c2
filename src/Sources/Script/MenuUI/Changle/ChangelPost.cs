/*
 * Shows the result panel after each boss fight in challenge mode. ShowChanglePost pauses the game,
 * plays the scale tween in and fills the panel from ChangleBossMgr.Instance._CurrentBossType.
 * ShowBossReward marks one BxList sprite per boss beaten and writes the gold and gem amounts into
 * labels. ShowReward later parses those same label texts back into numbers, so the labels carry
 * the reward from display to payout. NextBoss moves to the next boss and restarts the fight,
 * except after Tank, where Quit reverses the tween and its callback HideSelf hides the panel and
 * pays out.
 */
using UnityEngine;

public class ChangelPost : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the panel only after this object has awoken; a
    /// second instance would replace it.
    /// </summary>
    public static ChangelPost Instance;

    public GameObject RootObj;
    public GameObject MaskObj;
    public TweenScale Ts;
    public UIProgressBar Progress;
    public UISprite MainSprite;
    public UILabel NameLabel;
    public GameObject Reward1Obj;
    public GameObject Reward2Obj;

    public UILabel Reward1LableGold;
    public UILabel Reward2labelGems;
    public UILabel Reward2labelGold;
    public UILabel JXLabel;
    /// <summary>
    /// ShowBossReward indexes entries 0 to 3, so the list must hold at least four sprites before a
    /// Tank result is shown.
    /// </summary>
    public System.Collections.Generic.List<UISprite> BxList = new System.Collections.Generic.List<UISprite>();



    /// <summary>
    /// One reused callback object; Quit points it at HideSelf each time before adding it to the
    /// tween's onFinished list.
    /// </summary>
    private EventDelegate evt = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {

    }

    public void ShowChanglePost()
    {
        RootObj.SetActive(true);
        MaskObj.SetActive(true);
        // Clearing removes a HideSelf callback left by an earlier Quit, so the forward tween does
        // not hide the panel when it finishes.
        Ts.onFinished.Clear();
        Ts.PlayForward();
        GameManger._CurrentGameState = GameState.GamePause;
        UIRT.Instance.IsPauseUI = true;
        // Scaled time stops while the panel is up; NextBoss calls LocalPauseCtr.Instance.Continue
        // before restarting the fight.
        Time.timeScale = 0;

        // OpenBx ends by calling ShowBossReward with this same type.
        ShowBossReward(ChangleBossMgr.Instance._CurrentBossType);
        OpenBx(ChangleBossMgr.Instance._CurrentBossType);

        SoundManager.Instance.PlayCgSuccesSound();


    }

    public void ShowBossReward(BossType type)
    {
        // Every sprite is reset to "BXB" first so marks from an earlier result don't remain; the
        // switch then sets "BXK" on the first N entries (Plane 1, Robot 2, IronMan 3, Tank 4).
        for (int i = 0; i < BxList.Count;i++ )
        {
            BxList[i].spriteName = "BXB";
        }
        // Default button text; only the Tank case replaces it, because after Tank NextBoss ends
        // the run instead of starting another fight.
        JXLabel.text = "继续挑战";
        switch(type)
        {
            // Plane pays gold only, so the single-reward row is shown; the other three bosses use
            // the two-row gold and gems layout.
            case BossType.Plane:
                BxList[0].spriteName = "BXK";
                Reward1Obj.SetActive(true);
                Reward2Obj.SetActive(false);
                // ShowReward trims 'X' characters from both ends and parses the rest, so these
                // texts must stay "X" followed by digits only.
                Reward1LableGold.text = "X200";
                break;
            case BossType.Robot:
                BxList[0].spriteName = "BXK";
                BxList[1].spriteName = "BXK";
                Reward1Obj.SetActive(false);
                Reward2Obj.SetActive(true);
                Reward2labelGold.text = "X800";
                Reward2labelGems.text = "X5";
                break;
            case BossType.IronMan:
                BxList[0].spriteName = "BXK";
                BxList[1].spriteName = "BXK";
                BxList[2].spriteName = "BXK";
                Reward1Obj.SetActive(false);
                Reward2Obj.SetActive(true);
                Reward2labelGold.text = "X2000";
                Reward2labelGems.text = "X15";
                break;
            case BossType.Tank:
                BxList[0].spriteName = "BXK";
                BxList[1].spriteName = "BXK";
                BxList[2].spriteName = "BXK";
                BxList[3].spriteName = "BXK";
                Reward1Obj.SetActive(false);
                Reward2Obj.SetActive(true);
                Reward2labelGold.text = "X3500";
                Reward2labelGems.text = "X30";
                JXLabel.text = "领取奖励";
                break;
        }
    }

    /// <summary>
    /// Fills the progress bar with the boss after the one just beaten: Plane maps to Robot, Robot
    /// to IronMan, and IronMan and Tank both map to Tank. For example, after Robot the bar shows
    /// 0.6666 with the "gangtie1" sprite. A value outside the four cases leaves nextType at Plane,
    /// which gives progress 0.
    /// </summary>
    private void OpenBx(BossType type)
    {
        BossType nextType = BossType.Plane;

        switch(type)
        {
            case BossType.Plane:
                nextType = BossType.Robot;
                break;
            case BossType.Robot:
                nextType = BossType.IronMan;
                break;
            case BossType.IronMan:
                nextType = BossType.Tank;
                break;
            case BossType.Tank:
                nextType = BossType.Tank;
                break;
        }

        switch(nextType)
        {
            case BossType.Plane:
                Progress.value = 0;
                MainSprite.spriteName = "FJ2";
                NameLabel.text = "鱼鹰.MV22";
                break;
            case BossType.Robot:
                Progress.value = 0.333f;
                MainSprite.spriteName = "JQR";
                NameLabel.text = "凯.瑞斯特";

                break;
            case BossType.IronMan:
                Progress.value = 0.6666f;
                MainSprite.spriteName = "gangtie1";
                NameLabel.text = "罗伯特·唐尼";
                break;
            case BossType.Tank:
                Progress.value = 1;
                MainSprite.spriteName = "tanke1";
                NameLabel.text = "电磁炮.SVP";
                break;
        }

        // Refreshes the reward view for the boss just beaten, not for nextType.
        ShowBossReward(type);
    }

    /// <summary>
    /// Advances ChangleBossMgr in the order Plane, Robot, IronMan, Tank and restarts the fight.
    /// After Tank it calls Quit and returns before the hide lines, so HideSelf hides the panel once
    /// the reverse tween ends.
    /// </summary>
    public void NextBoss()
    {
        switch(ChangleBossMgr.Instance._CurrentBossType)
        {
            case BossType.Plane:
                ChangleBossMgr.Instance._CurrentBossType = BossType.Robot;
                break;
            case BossType.Robot:
                ChangleBossMgr.Instance._CurrentBossType = BossType.IronMan;
                break;
            case BossType.IronMan:
                ChangleBossMgr.Instance._CurrentBossType = BossType.Tank;
                break;
            case BossType.Tank:

                Quit();

                return;
        }
        RootObj.SetActive(false);
        MaskObj.SetActive(false);
        LocalPauseCtr.Instance.Continue();
        ChangleBossMgr.Instance.startChangle();
    }


    /// <summary>
    /// Adds this run's distance, zombie count and tool use to the player's totals. Distance is cast
    /// to int, which truncates it: 152.9 adds 152.
    /// </summary>
    public void Quit()
    {
        PlayerDataMgr.TotalDis += (int)PlayerDataMgr.SingleDistance;
        PlayerDataMgr.TotalZombieNum += PlayerDataMgr.SingleZombieNum;
        PlayerDataMgr.TotaluseTools += PlayerDataMgr.SingleUseTools;

        // Clearing before adding leaves exactly one HideSelf callback on the tween, even if Quit
        // is called more than once.
        Ts.onFinished.Clear();
        evt.target = this;
        evt.methodName = "HideSelf";
        Ts.onFinished.Add(evt);
        Ts.PlayReverse();
    }
    /// <summary>
    /// Pays out whatever the labels show at that moment. With the single-reward row active, only
    /// gold is parsed. Otherwise gems and gold come from the two-row labels, so "X800" and "X5"
    /// become 800 gold and 5 gems. If neither row is active, nothing is paid.
    /// </summary>
    public void ShowReward()
    {
        Debug.LogError("Show Reward -------------------------------------------");
        if(Reward1Obj.activeSelf)
        {
            string gold = Reward1LableGold.text;
            gold = gold.Trim(new char[] { 'X' });
            int goldNum = int.Parse(gold);
            RewardMgr.Instance.ShowReward(RewardType.Gold, goldNum);
        }
        else if (Reward2Obj.activeSelf)
        {
            string gems = Reward2labelGems.text;
            gems = gems.Trim(new char[] { 'X' });
            int gemsNum = int.Parse(gems);

            string gold = Reward2labelGold.text;
            gold = gold.Trim(new char[] { 'X' });
            int goldNum = int.Parse(gold);
            RewardMgr.Instance.ShowDubleReward(gemsNum, goldNum);
        }
    }

    /// <summary>
    /// Called when the reverse tween set up by Quit finishes. It hides the panel before showing the
    /// reward.
    /// </summary>
    private void HideSelf()
    {
        RootObj.SetActive(false);
        MaskObj.SetActive(false);
        ShowReward();

    }


}
