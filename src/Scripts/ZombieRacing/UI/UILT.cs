/*
 * Runs the top-left race HUD: zombie, distance and score labels, plus an energy bar that fills as
 * zombies are collected. StartNum is the zombie count at which the current fill began, and
 * EnergyPoolRequriedValue is the number needed to fill the bar. A full bar enables energy AI and
 * increments SingleEnergeFull. OnEnable zeroes the labels and resets the bar.
 */
using UnityEngine;
public class UILT : MonoBehaviour
{

    public static UILT Instance;

    /// <summary>
    /// A value of -1 means no baseline has been set yet.
    /// </summary>
    private int StartNum = -1;
    [SerializeField]
    private int EnergyPoolRequriedValue = 40;
    [SerializeField]
    private UILabel ZombieNumLabel;
    [SerializeField]
    private UILabel DisNumLabel;
    [SerializeField]
    private UILabel ScoreLabel;
    public int EnergeZombieNum = 0;
    private float currentEnergyPoolValue;

    private void Awake()
    {
        Instance = this;
        EnergeSlider.numberOfSteps = 40;

    }
    private void OnEnable()
    {
        ZombieNumLabel.text = 0.ToString();
        DisNumLabel.text = 0.ToString();
        ScoreLabel.text = 0.ToString();
        ForceResetRide();
    }
    /// <summary>
    /// 初始化能量块 开启公仔时按已养成公仔数初始化
    /// </summary>
    public void InitEnergeNum()
    {
        // The slider steps, the threshold and EnergeZombieNum all take the current energe count.
        // Because EnergeZombieNum then equals the threshold, the next UpdateZombie takes a new
        // baseline.
        EnergeSlider.numberOfSteps = (int)RoleUpgradePetDataMgr.Instance.GetCurrenEnergeNum();
        EnergeZombieNum = EnergeSlider.numberOfSteps;
        EnergyPoolRequriedValue = EnergeSlider.numberOfSteps;
        EnergeSlider.value = 0;
    }
    public void UpdateDis()
    {
        DisNumLabel.text = ((int)(PlayerDataMgr.SingleDistance)).ToString();
        
        UpdateScore();
    }
    public TweenAlpha AddGemsTween;
    /// <summary>
    /// 显示钻石增加动画
    /// </summary>
    public void showAddGems()
    {

        AddGemsTween.gameObject.SetActive(true);
        AddGemsTween.ResetToBeginning();
        AddGemsTween.PlayForward();
    }
    /// <summary>
    /// 隐藏钻石增加动画
    /// </summary>
    public void HideGemsAdd()
    {
        AddGemsTween.gameObject.SetActive(false);
    }

    //强制重置能量条
    public void ForceResetRide()
    {
        EnergeZombieNum = 0;
        Instance.EnergeSlider.value = 0;
        StartNum = -1;
    }

    public void UpdateZombie()
    {
        ZombieNumLabel.text = PlayerDataMgr.SingleZombieNum.ToString();

            // The bar freezes while the boss is shown or any energy AI is running. Only the count
            // label updates.
            if (BossMgr.Instance.BossShow)
            {
                //不显示能量条
                return;
            }
            if (AIMgr.Instance.PoliceEnergeAI.enabled || AIMgr.Instance.AXMEnergeAI.enabled
                    || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled
                    || AIMgr.Instance.GuiEnergeAI.enabled)
            {
                return;
            }
            // An empty or full bar takes a new baseline so the current zombie counts as 1.
            // Example: with threshold 40 and SingleZombieNum 10, StartNum becomes 9 and the bar
            // reads 0.025. At 49 the bar is full and the energy AI starts.
            if (EnergeZombieNum <= 0 || EnergeZombieNum >= EnergyPoolRequriedValue)
            {
                StartNum = PlayerDataMgr.SingleZombieNum - 1;
            }
            EnergeZombieNum = PlayerDataMgr.SingleZombieNum - StartNum;
            float val = (float)EnergeZombieNum / (float)EnergyPoolRequriedValue;
            if (EnergeZombieNum >= EnergyPoolRequriedValue)
            {
                val = 1f;
                Instance.EnergeSlider.value = val;
                AIMgr.Instance.EnableEnergeAI();
                PlayerDataMgr.SingleEnergeFull += 1;
            }
            else
            {
                Instance.EnergeSlider.value = val;
            }
        
    }
    public void UpdateScore()
    {
        ScoreLabel.text = PlayerDataMgr.SingleScore.ToString();
    }
    public void UpdateBaoXiangNum() { }
    public UISlider EnergeSlider;
    private int EndNum = 0;
}
