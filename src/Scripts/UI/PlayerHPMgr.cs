/*
 * Drives the player's energy (HP) bar during a run. EnableHP applies the current character's
 * upgrade data to the max energy, the follower limit and the score and gold bonuses. StartCalcHp
 * then runs the CalcPlayerHp coroutine, which drains the bar each frame at a rate set by mode and
 * speed, and applies the changes that AddHp and ReduceHp queue in the static addEnerge. At or
 * below 30% the bar turns red, a warning tween plays and trailing followers are released; at zero
 * the run ends unless followers remain. Reset restores a full bar and stops the coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlayerHPMgr : MonoBehaviour {

	public static PlayerHPMgr Instance;
    public UISlider HpSlider;
    public UIWidget HpRed;
    public UIWidget HpGreen;

    public UILabel HpLabel;
    public static float MaxEnerge = 600;
    public static float EnergeMutiply = 1;
    /// <summary>
    /// Pending energy change in points. AddHp and ReduceHp add to it, and CalcPlayerHp applies it
    /// and sets it back to 0 on each frame that drains.
    /// </summary>
    static float addEnerge = 0;
    public UILabel MaxEnergeLabel;
    [SerializeField]
    GameObject UIhintForTutorial;
    public TweenScale TsWarn;
    [HideInInspector]
    public float mSliderValue;
    void Awake()
    {
        Instance = this;
        mSliderValue = 1;
        HideUiHintForTutorial();
    }

    public void ShowGuang()
    {
        // Cancelling first means a repeated call restarts the 0.25 s flash instead of being cut
        // short by an earlier pending hide.
        CancelInvoke("HideGunang");
        Guang.gameObject.SetActive(true);
        Guang.ResetToBeginning();
        Guang.PlayForward();
        Invoke("HideGunang", 0.25f);
    }

    public void HideGunang()
    {
        Guang.gameObject.SetActive(false);
    }

    public TweenAlpha Guang;
    public static int CurrHp;
    public void ShowUihintForTutorial()
    {
        UIhintForTutorial.SetActive(true);
    }

    public void HideUiHintForTutorial()
    {
        UIhintForTutorial.SetActive(false);
    }

	public void EnableHP () {
		// Maps each character to its upgrade role, e.g. Jackson to SantaClaus and Qing to
		// ChinaZombie. Any other character makes no useRole call.
		switch (PlayerManager.Instance.CurrentPlayer) {
		case Characters.Jackson:
			RoleUpgradePetDataMgr.Instance.useRole(RoleType.SantaClaus);
			break;
		case Characters.Normal:
			RoleUpgradePetDataMgr.Instance.useRole(RoleType.Normal);
			break;
		case Characters.Police:
			RoleUpgradePetDataMgr.Instance.useRole(RoleType.Police);
			break;
		case Characters.Peri:
			RoleUpgradePetDataMgr.Instance.useRole(RoleType.Peri);
			break;

		case Characters.Qing:
			RoleUpgradePetDataMgr.Instance.useRole(RoleType.ChinaZombie);
			break;

		default:
			break;
		}

		LevelData mdata = new LevelData ();

		bool 	IsGetUpgradeinfo = RoleUpgradePetDataMgr.Instance.GetPlayerUpgradeInfoData(ref mdata);
		// Stats are applied only when the upgrade data was found; otherwise MaxEnerge and the
		// bonuses keep their earlier values.
		if (IsGetUpgradeinfo) {
			MaxEnerge = mdata.TiNeng;
			AIMgr.MaxZombie = mdata.MaxInfect;

			float VIPsroceAdd = 0;
			if (PlayerDataMgr.Instance.GetVIPActiveState ()) {
				VIPsroceAdd = 0.1f;
			}
			// Each bonus is the sum of its two upgrade parts plus 0.1 for an active VIP. For
			// example, ScoreAdd 0.2 and ScoreAdd1 0.05 with VIP give 0.35.
			PlayerManager.ScoreAddtive = mdata.ScoreAdd + mdata.ScoreAdd1 + VIPsroceAdd;
			PlayerManager.GoldAddtive = mdata.GoldAdd + mdata.GoldAdd1 + VIPsroceAdd;
			Debug.LogError ("最大个数：" + AIMgr.MaxZombie);
		}

        HpSlider.gameObject.SetActive(true);
        HpGreen.gameObject.SetActive(true);
        HpRed.gameObject.SetActive(false);
        TutorialMgr.Instance.JiexueHint.SetActive(false);
        HpSlider.foregroundWidget = HpGreen;
        MaxEnergeLabel.text = "体力(" + ((int)MaxEnerge).ToString() + "/" + ((int)MaxEnerge).ToString() + ")";
        HpLabel.text = ((int)(HpSlider.value * MaxEnerge)).ToString();
        HpSlider.value = 1;
    }

    public void StartCalcHp()
    {
        MaxEnergeLabel.text = "体力(" + ((int)MaxEnerge).ToString() + "/" + ((int)MaxEnerge).ToString() + ")";
        HpLabel.text = ((int)(HpSlider.value * MaxEnerge)).ToString();
        // Started by name. The loop keeps running through pauses, so calling this again before
        // Reset would run two drain loops at once.
        StartCoroutine("CalcPlayerHp");
        TsWarn.enabled = false;
        TsWarn.transform.localScale = Vector3.one;
    }

    public void Reset()
    {
        HideUiHintForTutorial();
        HpSlider.gameObject.SetActive(true);
        HpGreen.gameObject.SetActive(true);
        HpRed.gameObject.SetActive(false);
        HpSlider.foregroundWidget = HpGreen;
        HpSlider.value = 1;
        addEnerge = 0;
        // Stops CalcPlayerHp, so a new run needs StartCalcHp again.
        StopAllCoroutines();
        TsWarn.enabled = false;
        TsWarn.transform.localScale = Vector3.one;
        MaxEnergeLabel.text = "体力(" + ((int)MaxEnerge).ToString() + "/" + ((int)MaxEnerge).ToString() + ")";
        HpLabel.text = ((int)(HpSlider.value * MaxEnerge)).ToString();
        TutorialMgr.Instance.JiexueHint.SetActive(false);

        BearMgr.Instance.StopSwpan();
        BearMgr.Instance.ClearPool();
    }

    public void refreshMaxEnerge()
    {
        MaxEnergeLabel.text = "体力(" + ((int)MaxEnerge).ToString() + "/" + ((int)MaxEnerge).ToString() + ")";
        HpLabel.text = ((int)(HpSlider.value * MaxEnerge)).ToString();
    }

    public void AddHp(float unitnum)
    {
        // The amount is truncated to whole points, and the gain is capped at the room left in the
        // bar. With max 600 at 0.9, adding 100 queues only 60.
        unitnum = (int)unitnum;
        if (HpSlider.value * MaxEnerge + unitnum >= MaxEnerge)
        {
            addEnerge += (1 - HpSlider.value) * MaxEnerge;
        }
        else
        {
            addEnerge += unitnum;
        }
        ShowGuang();
    }

    public void ReduceHp(float unitnum)
    {
        // Turtle takes 80% damage, so 50 becomes 40. The loss is capped at the current energy, so
        // one hit cannot queue more than the bar holds.
        if (PlayerManager.Instance.CurrentPlayer == Characters.Turtle)
        {
            unitnum *= 0.8f;
        }
        if (HpSlider.value * MaxEnerge - unitnum <= 0)
        {
            addEnerge -= HpSlider.value * MaxEnerge;
        }
        else 
        {
            addEnerge -= unitnum;
        }
    }

    bool CheckIsSkillSpeed()
    {
        if (AIMgr.Instance.FastRun.enabled || AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.Rainbow.enabled)
        {
            return true;
        }

        return false;
    }

    IEnumerator CalcPlayerHp()
    {
        // Waits one second, then waits until UnderRunAI ends, before draining begins. The bar
        // fraction restarts at 1 here rather than being read from the slider.
        yield return new WaitForSeconds(1);
        while (AIMgr.Instance.UnderRunAI.enabled)
        {
            yield return 1;
        }

        float Nageaddtive = 0;
        if (PlayerDataMgr.SingleDistance != 0)
        {
            Nageaddtive = PlayerDataMgr.SingleDistance;
        }
        float SliderValue = 1;
        // Default drain rate, quartered to 0.00875 in the tutorial. Each frame deducts deltaTime *
        // factor * 500 energy points.
        float factor = 0.035f;
        if (TutorialMgr.Instance.IsTutorial)
        {
            factor *= 0.25f;
        }
        while (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GamePause)
        {
            // Pause, death run, under run or zero speed skip the frame, so nothing drains and
            // queued addEnerge waits for the next drained frame.
            if (GameManger._CurrentGameState == GameState.GamePause || AIMgr.Instance.DeathRunAI.enabled || AIMgr.Instance.UnderRunAI.enabled || PlayerCtr.Instance.ForwardSpeed == 0)
            {
                yield return 1;
                continue;
            }
            if (!TutorialMgr.Instance.IsTutorial && !CheckIsSkillSpeed())
            {
                // Outside the tutorial the rate scales with speed, giving 0.02 at speed 70. While
                // a speed skill is active, the previous rate is kept.
                factor = 0.02f * PlayerCtr.Instance.ForwardSpeed / 70.0f;
            }
            if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
            {
                // In CG and WJ modes the rate rises 10% per SceneIdCnt and is clamped between 1x
                // and 2x the speed-based rate. For example, SceneIdCnt 5 gives 1.5x.
                float value = ((float)CellSceneMgr.Instance.SceneIdCnt * 0.1f + 1) * 0.02f * PlayerCtr.Instance.ForwardSpeed / 70.0f;
                value = Mathf.Clamp(value, 0, 0.04f * PlayerCtr.Instance.ForwardSpeed / 70.0f);
                value = Mathf.Max(0.02f * PlayerCtr.Instance.ForwardSpeed / 70.0f, value);
                factor = value;
            }

            if (MainMenu.Instance._CurrentModel == GameMode.Normal)
            {
                // Normal mode never drains above 30%; below that it drains at 0.01 per 90 speed.
                if (SliderValue > 0.3f)
                {
                    factor = 0.0f;
                }
                else
                {
                    factor = 0.01f * PlayerCtr.Instance.ForwardSpeed / 90.0f;
                }
            }

            if (TutorialMgr.Instance.IsTutorial)
            {
                factor = 0.00875f;
            }
            // With max 600 and factor 0.02, one second drains 0.02 * 500 = 10 points, which is
            // 1/60 of the bar. Queued changes are added as fractions of max.
            SliderValue = SliderValue + addEnerge / MaxEnerge - (Time.deltaTime * factor * 500 / MaxEnerge);
            addEnerge = 0;

            // Only the top is clamped here; the displayed value is floored at 0 separately below.
            if (SliderValue >= 1)
            {
                SliderValue = 1;
            }
			mSliderValue = SliderValue;

            int currentHp = Mathf.CeilToInt(MaxEnerge * SliderValue);
            if (currentHp < 0)
            	currentHp = 0;
            CurrHp = currentHp;
        	MaxEnergeLabel.text = "体力(" + currentHp + "/" + ((int)MaxEnerge).ToString() + ")";
            if (SliderValue > 0.3f)
            {
                TsWarn.enabled = false;
                TsWarn.transform.localScale = Vector3.one;
                HpSlider.gameObject.SetActive(true);
                HpGreen.gameObject.SetActive(true);
                HpRed.gameObject.SetActive(false);
                HpSlider.foregroundWidget = HpGreen;
                HpSlider.value = SliderValue;
                TutorialMgr.Instance.JiexueHint.SetActive(false);
            }
            else
            {
                // Runs every frame while the bar is at or below 30%, so more followers are
                // released as the bar keeps falling.
                CheckFallowZombieLost(mSliderValue);
                TsWarn.enabled = true;
                HpGreen.gameObject.SetActive(false);
                HpRed.gameObject.SetActive(true);
                HpSlider.foregroundWidget = HpRed;
                HpSlider.value = SliderValue;
                TutorialMgr.Instance.JiexueHint.SetActive(true);

            }
            HpLabel.text = ((int)(SliderValue * MaxEnerge)).ToString();

            // At zero, a death run triggers its effect and ends the loop. With no followers left,
            // the game is over. Otherwise the loop continues, because remaining followers hold off
            // game over.
            if (0 >= SliderValue)
            {
                TutorialMgr.Instance.JiexueHint.SetActive(false);
                HpLabel.text = "0";
                if (AIMgr.Instance.DeathRunAI.enabled)
                {
                    AIMgr.Instance.EnableDeathRunEffect();
                    TsWarn.enabled = false;
                    TsWarn.transform.localScale = Vector3.one;
                    break;
                }
                else if (!AIMgr.Instance.CheckifhaveFallowZombie())
                {
                    //生命值为0 游戏结束
                    GameManger.Instance.ChangeGameState(GameState.GameOver);
                    break;
                }
                else
                {
                    yield return 1;
                }
            }
            else
            {
                yield return 1;
            }
        }
    }

    //由于体力降到最低后，追随者可能会因为没有体力而丢失
    //因此这里要判断追随者数值与当前体力值的丢失个数判断
    void CheckFallowZombieLost(float value)
    {
        //定义丢失追随者的体力值
        const float factor = 0.015000001f;
        // Slots from 19 downward are emptied until only the lowest LostNum slots remain. For value
        // 0.2, 0.2 / factor truncates to 13, minus 1 gives 12, releasing followers in slots 19
        // down to 12. ZombiePt needs at least 20 entries.
        int LostNum = (int)(value / factor) - 1;
        if (LostNum <= 0)
            LostNum = 0;
        for (int i = 0; i < 20 - LostNum; ++i)
        {
            if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[19 - i].childCount > 0)
            {
                ZombieDie comp = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[19 - i].GetComponentInChildren<ZombieDie>();
                if (comp != null)
                {
                    comp.ZombieLostFallow(10);
                }
            }
        }
    }
}
