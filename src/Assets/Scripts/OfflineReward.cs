/*
 * Refills PlayerDataMgr.PlayerHearts over real time. A tick timestamp saved under "HeartTime"
 * marks the start of the current refill period, and FreshPlayTimes turns whole elapsed periods
 * into hearts, so time spent offline also counts. FreshPlayTimes runs every second from Start and
 * again after each change.
 */
using System;
using UnityEngine;

/// <summary>
/// 体力(爱心): 每局消耗一颗, 无限畅玩不消耗; 不满时每隔一段时间回复一颗, 离线期间也算
/// </summary>
public class OfflineReward : MonoBehaviour
{
    public static OfflineReward Instance;

    public const int MaxHeart = 5;
    public const int HeartSeconds = 600;//回复一颗爱心的秒数

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InvokeRepeating("FreshPlayTimes", 0f, 1f);
    }

    public void ReduceOneHeart()
    {
        // Refreshes first, so a full count moves the stamp to now before the heart is taken and
        // the ten-minute wait starts from this spend.
        FreshPlayTimes();
        if (SPPrefs.GetInt("InfinitPlay", 0) == 1 || PlayerDataMgr.PlayerHearts <= 0)
            return;
        PlayerDataMgr.PlayerHearts--;
    }

    public void AddHeartToMax()
    {
        PlayerDataMgr.PlayerHearts = MaxHeart;
        FreshPlayTimes();
    }

    public void SetinfinitPlay()
    {
        SPPrefs.SetInt("InfinitPlay", 1);
        FreshPlayTimes();
    }

    //按经过的时间回复爱心, 刷新显示
    public void FreshPlayTimes()
    {
        long now = DateTime.Now.Ticks;
        if (PlayerDataMgr.PlayerHearts >= MaxHeart || !SPPrefs.HasKey("HeartTime"))
        {
            SPPrefs.SetString("HeartTime", now.ToString());
        }
        else
        {
            long last = long.Parse(SPPrefs.GetString("HeartTime"));
            long step = HeartSeconds * TimeSpan.TicksPerSecond;
            // Caps at MaxHeart so a long absence cannot overflow the int cast. For example, 25
            // minutes since the stamp gives 2 hearts.
            int gained = (int)Math.Min((now - last) / step, MaxHeart);
            if (gained > 0)
            {
                PlayerDataMgr.PlayerHearts = Mathf.Min(MaxHeart, PlayerDataMgr.PlayerHearts + gained);
                        // Advances the stamp only by the whole periods used, so the leftover time
                        // still counts: after 25 minutes it moves on 20, keeping 5.
                        SPPrefs.SetString("HeartTime", (last + gained * step).ToString());
            }
        }
        if (MainMenuButtonEventMgr.Instance)
            MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
    }
}
