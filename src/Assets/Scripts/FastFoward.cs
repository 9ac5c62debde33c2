/*
 * Runs a distance-limited transformation power-up on the current player. Enabling the component
 * reads the upgrade level to set the distance, force-stops other active abilities, and starts
 * EnableFastForwardCnt. That coroutine spawns effects, calls startVariation, polls the run
 * distance every frame while updating the CDBigBang gauge, then calls overVariation and disables
 * the component. PauseAI records the distance already covered and waits out a boss through
 * WaitForBossEnd. ContinueAI then re-enables the component with EnterBossPause set, so the next
 * OnEnable keeps that progress. ResetValue and ForceStop end the effect early.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class FastFoward : MonoBehaviour {
    /// <summary>
    /// Base distance before ToolsAddtive scaling; OnEnable overwrites it with the Meter value of
    /// the current upgrade level.
    /// </summary>
    public int FastForwardDis = 500;
    /// <summary>
    /// Distance reading the run is measured from; on a resume it is shifted back by deltaDis so the
    /// covered part counts.
    /// </summary>
    private float Startdis;
    #region 特效
    public GameObject mEffect;
    public GameObject mFastDust;
    #endregion

    /// <summary>
    /// Dust instance parented to the player; kept so the end, reset and force-stop paths can
    /// destroy it.
    /// </summary>
    private GameObject tempDust;
    /// <summary>
    /// Set only by ContinueAI and cleared in the next OnEnable, so it marks exactly one resumed
    /// activation.
    /// </summary>
    private bool EnterBossPause;
    /// <summary>
    /// Distance already covered when a boss pause interrupted the run; zero for a fresh activation.
    /// </summary>
    private float deltaDis;
	
	void OnEnable(){
        // The level is stored under the enum name plus "_LV", defaulting to level 0.
        int Level = SPPrefs.GetInt(UpdateToolType.BigBo + "_LV", 0);
        object _ = ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.BigBo, Level);
        // A direct cast, so it throws if the returned info is not a BigBo.
        BigBo _bigboInfo = (BigBo)_;
        FastForwardDis = _bigboInfo.Meter;

        // In the tutorial the forward speed is pinned to 70 and the tutorial power hint is hidden.
        if (TutorialMgr.Instance.IsTutorial) { 
            PlayerCtr.Instance.ForwardSpeed = 70;
			PowerUIMove.Instance.HideTutorialPower();
		}
        // Each enabled ability is stopped through its own ForceStop so its effects do not overlap
        // with this transformation.
        if (AIMgr.Instance.Rainbow.enabled)
        {
            AIMgr.Instance.Rainbow.gameObject.GetComponent<InitiativeSkill>().ForceStop();
        }
        if (AIMgr.Instance.FastRun.enabled)
        {
            AIMgr.Instance.FastRun.gameObject.GetComponent<FastRun>().ForceStop();
        }
        //已知AI  强行断开
        if (AIMgr.Instance.PoliceEnergeAI.enabled)
        {
            AIMgr.Instance.PoliceEnergeAI.gameObject.GetComponent<PoliceVariation>().ForceStop();
        }
        if (AIMgr.Instance.AXMEnergeAI.enabled)
        {
            AIMgr.Instance.AXMEnergeAI.gameObject.GetComponent<Zhaohuan>().ForceStop();
        }
        if (AIMgr.Instance.STEnergeAI.enabled)
        {
            AIMgr.Instance.STEnergeAI.gameObject.GetComponent<FlyLc>().ForceStop();
        }
        if (AIMgr.Instance.QingEnergeAI.enabled)
        {
            AIMgr.Instance.QingEnergeAI.gameObject.GetComponent<qingWL>().ForceStop();
        }
        if (AIMgr.Instance.GuiEnergeAI.enabled)
        {
            AIMgr.Instance.GuiEnergeAI.gameObject.GetComponent<TurtleZH>().ForceStop();
        }
        if (AIMgr.Instance.MultiBodyAI.enabled)
        {
            AIMgr.Instance.MultiBodyAI.gameObject.GetComponent<MultiBody>().ForceStop();
        }
        if (AIMgr.Instance.FastRollAI.enabled)
        {
            AIMgr.Instance.FastRollAI.gameObject.GetComponent<FastRoll>().ForceStop();
        }
		
		// Must run before the flag is cleared: deltaDis survives only when ContinueAI re-enabled
		// the component.
		if (!EnterBossPause) deltaDis = 0;
        EnterBossPause = false;
        // If FastRun is still enabled after its ForceStop, it is also reset and switched off here.
        if (AIMgr.Instance.FastRun.enabled)
        {
            AIMgr.Instance.FastRun.SendMessage("ResetValue");
            AIMgr.Instance.FastRun.enabled = false;
        }
        // The gauge starts full and visible; the coroutine drains it as distance is covered.
        PowerTimeCtr.Instance.CDBigBang.fillAmount = 1;
        PowerTimeCtr.Instance.CDBigBang.gameObject.SetActive(true);       
        if (PlayerManager.Instance.CurrentPlayer == Characters.Turtle)
        {
            JudaHint.Instance.ShowJdHint();//拿剑提示
        }
        // Started by name so that StopCoroutine("EnableFastForwardCnt") in ResetValue can stop it.
        StartCoroutine("EnableFastForwardCnt");
	}

    /// <summary>
    /// Restarts the distance count from the current position and refills the gauge; because the
    /// running loop reads Startdis every frame, calling this mid-run extends it.
    /// </summary>
    public void AddDisLast(int Dis = 500)
    {
        AIMgr.Instance.FastRun.SendMessage("CloseShoeSlider", 0.5f);
        AIMgr.Instance.FastRun.enabled = false;
        PowerTimeCtr.Instance.CDBigBang.fillAmount = 1;
        PowerTimeCtr.Instance.CDBigBang.gameObject.SetActive(true);
        Startdis = PlayerDataMgr.SingleDistance;
    }

    IEnumerator EnableFastForwardCnt()
    {
		//显示飘字及特效
        PlayerManager.Instance.ShowFastEff();
        if (mEffect != null)
        {
            // Start effect attached to the player at a small scale (0.1); the end effect below
            // uses 0.5.
            GameObject tempEffIns = Instantiate(mEffect) as GameObject;
            tempEffIns.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            tempEffIns.transform.localPosition = new Vector3(0, 0.25f, 0);
            tempEffIns.transform.localScale = Vector3.one * 0.1f;
            tempEffIns.SetActive(true);
        }
        if (mFastDust != null)
        {
            GameObject tempEffIns = Instantiate(mFastDust) as GameObject;
            tempEffIns.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            tempEffIns.transform.localPosition = new Vector3(0, 0, -0.1f);
            tempEffIns.transform.localScale = Vector3.one * 0.3f;
			tempEffIns.transform.localRotation = Quaternion.identity;
            tempEffIns.SetActive(true);
            // Kept so it can be destroyed when the transformation ends.
            tempDust = tempEffIns;
        }

		// When the followers were hidden, waits 0.6 s before transforming.
		if (PlayerManager.Instance.HideZombieFallow())
		{
			Debug.LogError("Hide Success!!!");
			yield return new WaitForSeconds(0.6f);
		}

        startVariation();
        SoundManager.Instance.PlayOneShot(EffectMusicType.bigBang);
        // Example: deltaDis 200 and current distance 1000 give Startdis 800, so the loop sees 200
        // already covered.
        Startdis = PlayerDataMgr.SingleDistance - deltaDis;
        SoundManager.Instance.PlayBigBangLaugh();
        // Target is FastForwardDis × (1 + ToolsAddtive), e.g. 500 × 1.2 = 600; the loop also ends
        // as soon as the game leaves the Running and Pause states.
        while (PlayerDataMgr.SingleDistance - Startdis < FastForwardDis * (1 + PlayerManager.ToolsAddtive) && (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GamePause))
        {
            // Fill is the remaining share of the target, e.g. 150 covered of 600 gives (600 − 150)
            // / 600 = 0.75.
            PowerTimeCtr.Instance.CDBigBang.fillAmount = (FastForwardDis * (1 + PlayerManager.ToolsAddtive) - (PlayerDataMgr.SingleDistance - Startdis)) / (FastForwardDis * (1 + PlayerManager.ToolsAddtive));
            // Repeated every frame so followers stay hidden for the whole run.
            PlayerManager.Instance.ForceHideFallow();
            // Uses the unscaled FastForwardDis, e.g. 0.75 × 500 = 375.
            JudaHint.Instance.UpdateJdLabel(PowerTimeCtr.Instance.CDBigBang.fillAmount * FastForwardDis);//更新神剑距离值
            // Waits one frame.
            yield return 1;
        }
        PowerTimeCtr.Instance.CDBigBang.gameObject.SetActive(false);
        overVariation();
        SoundManager.Instance.StopBigBangLaugh();
		if(PlayerManager.Instance.ShowZombieFallow())
		{
			Debug.LogError("show Success!!!");
		}
        // Disabling the component does not stop this coroutine, so the cleanup below still runs.
        this.enabled = false;
        // The end effect is spawned only if the game is still running.
        if (mEffect != null && GameManger._CurrentGameState == GameState.GameRunning)
        {
            GameObject tempEffIns = Instantiate(mEffect) as GameObject;
            tempEffIns.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            tempEffIns.transform.localPosition = new Vector3(0, 0.25f, 0);
            tempEffIns.transform.localScale = Vector3.one * 0.5f;
            tempEffIns.SetActive(true);
        }
        if (tempDust != null)
        {
            Destroy(tempDust);
        }
        JudaHint.Instance.HideJdHint();//关闭神剑提示
        PlayerManager.Instance.HideFasteff();
        deltaDis = 0;
    }

    /// <summary>
    /// Ends the run from outside: stops the main coroutine, drains the gauge over up to one second
    /// if it is visible, and restores the player, but leaves the component enabled.
    /// </summary>
    public void ResetValue()//外层断开
    {
        EnterBossPause = false;
        if (tempDust != null)
        {
            Destroy(tempDust);
        }

        StopCoroutine("EnableFastForwardCnt");
        SoundManager.Instance.StopBigBangLaugh();
        JudaHint.Instance.HideJdHint();//关闭神剑提示
        PlayerManager.Instance.HideFasteff();
        if (PowerTimeCtr.Instance.CDBigBang.gameObject.activeSelf)
        {
            StartCoroutine("CloseVariationSlider", 1f);
        }
        overVariation();
        deltaDis = 0;
    }

    /// <summary>
    /// Puts the player into the transformed state; if flying, it first removes the magnet child and
    /// collapses the wing.
    /// </summary>
    private void startVariation()
    {
        Debug.LogError("FastFoward-------------------！");
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.gameObject.SetActive(true);

        if (GameManger.Instance.runState == RunningState.Fly)
        {
            Transform _parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            Transform _Wing = PlayerManager.Instance.CurrentPlayerinfo.WingObj.transform;

            Transform _find = PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("FlyMagnet(Clone)");
            if (_find)
                Destroy(_find.gameObject);
            _Wing.localScale = Vector3.zero;
            StartCoroutine("CloseVariationSlider", 1f);
            GameManger.Instance.runState = RunningState.Default;
        }

        // GetClip returns null when the clip is absent, so players without a GodMode clip keep
        // their current animation.
        if (PlayerManager.Instance.CurrentPlayerinfo.anim.GetClip("GodMode"))
        {
            PlayerManager.Instance.CurrentPlayerinfo.anim["GodMode"].wrapMode = WrapMode.Loop;
            PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("GodMode", 0.2f, QueueMode.PlayNow, PlayMode.StopAll);
            PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("GodMode");

            Debug.LogError("God Mode Animation!------------");
        }

        //切换为变身状态
        GameManger.Instance.runState = RunningState.Variation;

        //判定是不是需要提高玩家的比例
        Vector3 curScale = PlayerManager.Instance.CurrentPlayerinfo.transform.localScale;
        // Enlarges the player to at least uniform 12, e.g. 5.5 becomes 12; larger scales are left
        // unchanged. The height is then reset to 0.
        if (curScale.x < 12)
        {
            PlayerManager.Instance.CurrentPlayerinfo.transform.localScale = new Vector3(12, 12, 12);
        }
        Vector3 _KinghtPos = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
        _KinghtPos.y = 0;
        PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition = _KinghtPos;
    }

    /// <summary>
    /// Restores the run animation, shrinks any scale above 6 to 5.5, grounds the player and returns
    /// the run state to Default.
    /// </summary>
    private void overVariation()
    {
        Animation anim = PlayerManager.Instance.CurrentPlayerinfo.anim;
        anim.CrossFadeQueued("Run2", 0.2f, QueueMode.PlayNow, PlayMode.StopSameLayer);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("Run");
        //判定是不是需要提高玩家的比例
        Vector3 curScale = PlayerManager.Instance.CurrentPlayerinfo.transform.localScale;
        if (curScale.x > 6)
        {
            PlayerManager.Instance.CurrentPlayerinfo.transform.localScale = new Vector3(5.5f, 5.5f, 5.5f);
        }
        Vector3 _KinghtPos = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
        _KinghtPos.y = 0;
        PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition = _KinghtPos;
        GameManger.Instance.runState = RunningState.Default;
    }

    /// <summary>
    /// Drains the CDBigBang fill linearly at 1/limitTime per second, then hides the gauge.
    /// </summary>
    IEnumerator CloseVariationSlider(float limitTime)
    {
        if (PowerTimeCtr.Instance.CDBigBang.gameObject.activeSelf)
        {
            float times = 0;
            float sliderValue = PowerTimeCtr.Instance.CDBigBang.fillAmount;
            // Example: with fill 0.6 and limitTime 1, the loop runs about 0.6 s.
            while (times <= limitTime * sliderValue)
            {
                times += Time.deltaTime;
                PowerTimeCtr.Instance.CDBigBang.fillAmount = sliderValue - times / limitTime;
                yield return 1;
            }
            PowerTimeCtr.Instance.CDBigBang.gameObject.SetActive(false);
        }
        else
            yield return null;
    }

    /// <summary>
    /// Boss interruption; does nothing when already disabled. It restores the player (scale 5
    /// here), then waits for the boss to end before resuming.
    /// </summary>
    public void PauseAI()//AI断开
    {
        if (this.enabled == false) return;
        SoundManager.Instance.StopBigBangLaugh();
        Debug.LogError("FF-----------------------------------S");
        
        BossMgr.Instance.hasMagicChange = true;
        // Captured before the coroutines stop, so the covered distance can be restored later.
        float tempDis = PlayerDataMgr.SingleDistance - Startdis;
        // Stops the main run and any gauge drain; WaitForBossEnd is started afterwards, so it
        // survives this call.
        StopAllCoroutines();
        Animation anim = PlayerManager.Instance.CurrentPlayerinfo.anim;
        anim.CrossFadeQueued("Run2", 0.2f, QueueMode.PlayNow, PlayMode.StopSameLayer);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("Run");
        Vector3 curScale = PlayerManager.Instance.CurrentPlayerinfo.transform.localScale;
        if (curScale.x > 6)
        {
            PlayerManager.Instance.CurrentPlayerinfo.transform.localScale = Vector3.one * 5;
        }
        Vector3 _KinghtPos = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
        _KinghtPos.y = 0;
        PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition = _KinghtPos;
        GameManger.Instance.runState = RunningState.Default;
        StartCoroutine("WaitForBossEnd", tempDis);
        this.enabled = false;
        Destroy(tempDust, 0.1f);

    }

    /// <summary>
    /// Polls each frame while a boss has started but not ended; if no boss has started, it resumes
    /// at once.
    /// </summary>
    IEnumerator WaitForBossEnd(float DeltaDis)
    {
        while (CellSceneMgr.BossStart && !CellSceneMgr.BossEnd)
        {
            yield return 1;
        }
        ContinueAI(DeltaDis);
    }

    /// <summary>
    /// deltaDis and EnterBossPause must be set before enabling, because enabling runs OnEnable,
    /// which reads them.
    /// </summary>
    void ContinueAI(float dis)
    {
        PowerTimeCtr.Instance.CDBigBang.gameObject.SetActive(true);
        deltaDis = dis;
        EnterBossPause = true;
        this.enabled = true;
        BossMgr.Instance.hasMagicChange = false;
        Debug.LogError("FF-----------------------------------E");
    }

    /// <summary>
    /// Ends immediately without the end effect or the main coroutine. The run animation is restored
    /// only when FastRun, FastRollAI and MultiBodyAI are all disabled.
    /// </summary>
    public void ForceStop()
    {
        StopAllCoroutines();
        SoundManager.Instance.StopBigBangLaugh();
        JudaHint.Instance.HideJdHint();//关闭神剑提示
        BossMgr.Instance.hasMagicChange = false;
        if (!AIMgr.Instance.FastRun.enabled && !AIMgr.Instance.FastRollAI.enabled && !AIMgr.Instance.MultiBodyAI.enabled)
        {
            Animation anim = PlayerManager.Instance.CurrentPlayerinfo.anim;
            anim.CrossFadeQueued("Run2", 0.2f, QueueMode.PlayNow, PlayMode.StopSameLayer);
            PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("Run");
        }
        Vector3 curScale = PlayerManager.Instance.CurrentPlayerinfo.transform.localScale;
        if (curScale.x > 6)
        {
            PlayerManager.Instance.CurrentPlayerinfo.transform.localScale = Vector3.one * 5;
        }
        Vector3 _KinghtPos = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
        _KinghtPos.y = 0;
        PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition = _KinghtPos;
        GameManger.Instance.runState = RunningState.Default;
        PlayerManager.Instance.HideFasteff();
        PowerTimeCtr.Instance.CDBigBang.gameObject.SetActive(false);
        deltaDis = 0;
        this.enabled = false;
        Destroy(tempDust, 0.1f);
        // Started after StopAllCoroutines, so it is not cancelled by it.
        StartCoroutine("showFallow");
    }
    /// <summary>
    /// Re-shows followers under the same three-ability condition, then lowers the fill by 0.1 per
    /// frame until it drops below 0.1, e.g. from 1 in about ten frames.
    /// </summary>
    IEnumerator showFallow()
    {
        if (!AIMgr.Instance.FastRun.enabled && !AIMgr.Instance.FastRollAI.enabled && !AIMgr.Instance.MultiBodyAI.enabled)
        {
            if (PlayerManager.Instance.ShowZombieFallow())
            {
                Debug.LogError("Show Success!!!");
            }
        }
        while (PowerTimeCtr.Instance.CDBigBang.fillAmount >= 0.1f)
        {
            PowerTimeCtr.Instance.CDBigBang.fillAmount -= 0.1f;
            yield return 1;
        }
        PowerTimeCtr.Instance.CDBigBang.gameObject.SetActive(false);
    }
}
