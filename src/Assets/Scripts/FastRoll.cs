/*
 * Rolling variant of the distance-limited transformation, built like FastFoward but using the
 * CDFastRoll gauge and a roll-ball object parented under the player. OnEnable only switches on
 * FeibiaoAI. EnableFastForwardCnt runs the same sequence as in FastFoward: effects,
 * startVariation, a per-frame distance loop, overVariation, then self-disable. PauseAI and
 * ForceStop forward "ForceStop" to FeibiaoAI and disable this component.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class FastRoll : MonoBehaviour {
    /// <summary>
    /// Base distance; it is scaled by ToolsAddtive in the loop and is not reloaded from upgrade
    /// data here.
    /// </summary>
    public int FastForwardDis = 1000;
    [SerializeField]
    private GameObject RollObj = null;
    private float Startdis;
    /// <summary>
    /// Reused across activations; after overVariation's delayed Destroy, Unity's null check makes
    /// it compare equal to null, so the next activation creates a fresh ball.
    /// </summary>
    private GameObject tempRollBall;
    #region 特效
    public GameObject mEffect;
    public GameObject mFastDust;
    #endregion

    private GameObject tempDust;
    private bool EnterBossPause;
    private float deltaDis;

    void OnEnable()
    {
        // Enabling this component only switches on FeibiaoAI.
        AIMgr.Instance.FeibiaoAI.enabled = true;
    }

    /// <summary>
    /// Restarts the distance count from the current position and refills the CDBigBang gauge.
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
            GameObject tempEffIns = Instantiate(mEffect) as GameObject;
            tempEffIns.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            tempEffIns.transform.localPosition = new Vector3(0, 0.5f, 0);
            tempEffIns.SetActive(true);
        }
        if (mFastDust != null)
        {
            GameObject tempEffIns = Instantiate(mFastDust) as GameObject;
            tempEffIns.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            tempEffIns.transform.localPosition = new Vector3(0, 0, -0.1f);
            tempEffIns.transform.localScale = Vector3.one * 0.3f;
            tempEffIns.SetActive(true);
            tempDust = tempEffIns;
        }
		
		if (PlayerManager.Instance.HideZombieFallow())
		{
			Debug.LogError("Hide Success!");
			yield return new WaitForSeconds(0.6f);
		}

        startVariation();
        // Subtracts deltaDis so any progress covered before a pause still counts.
        Startdis = PlayerDataMgr.SingleDistance - deltaDis;
        // Runs until FastForwardDis × (1 + ToolsAddtive) is covered or the game leaves the Running
        // and Pause states.
        while (PlayerDataMgr.SingleDistance - Startdis < FastForwardDis * (1 + PlayerManager.ToolsAddtive) && (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GamePause))
        {
            // Divides by the unscaled FastForwardDis, e.g. 400 covered of 1000 gives 1 − 0.4 =
            // 0.6.
            PowerTimeCtr.Instance.CDFastRoll.fillAmount = 1-(PlayerDataMgr.SingleDistance - Startdis) / FastForwardDis;
            yield return 1;
        }
        PowerTimeCtr.Instance.CDBigBang.gameObject.SetActive(false);
        overVariation();
			
		// If the followers were shown, waits 0.6 s before disabling and spawning the end effect.
		if (PlayerManager.Instance.ShowZombieFallow())
		{
			Debug.LogError("Hide Success!");
			yield return new WaitForSeconds(0.6f);
		}
		
        this.enabled = false;
        if (mEffect != null && GameManger._CurrentGameState == GameState.GameRunning)
        {
            GameObject tempEffIns = Instantiate(mEffect) as GameObject;
            tempEffIns.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            tempEffIns.transform.localPosition = new Vector3(0, 0.5f, 0);
            tempEffIns.SetActive(true);
        }
        if (tempDust != null)
        {
            Destroy(tempDust);
        }
        PowerTimeCtr.Instance.CDFastRoll.gameObject.SetActive(false);
        PlayerManager.Instance.HideFasteff();
        deltaDis = 0;
    }

    /// <summary>
    /// Ends the run from outside: clears the resume state, stops the main coroutine, drains
    /// CDFastRoll if visible, and restores the player.
    /// </summary>
    public void ResetValue()//外层断开
    {
        EnterBossPause = false;
        deltaDis = 0;
        if (tempDust != null)
        {
            Destroy(tempDust);
        }
        StopCoroutine("EnableFastForwardCnt");
        if (PowerTimeCtr.Instance.CDFastRoll.gameObject.activeSelf)
        {
            StartCoroutine("CloseVariationSlider", 1f);
        }
        overVariation();
    }

    /// <summary>
    /// Same as FastFoward's startVariation, except the player scale is not changed and a roll ball
    /// is attached.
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

        if (PlayerManager.Instance.CurrentPlayerinfo.anim.GetClip("GodMode"))
        {
            PlayerManager.Instance.CurrentPlayerinfo.anim["GodMode"].wrapMode = WrapMode.Loop;
            PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("GodMode", 0.2f, QueueMode.PlayNow, PlayMode.StopSameLayer);
            PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("GodMode");
        }

        //切换为变身状态
        GameManger.Instance.runState = RunningState.Variation;

        Vector3 curScale = PlayerManager.Instance.CurrentPlayerinfo.transform.localScale;
        //变身滚动
        if (tempRollBall == null)
        {
            tempRollBall = Instantiate(RollObj) as GameObject;
        }
        tempRollBall.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
        // The ball sits 1.7 units below the player's origin at unit scale.
        tempRollBall.transform.localPosition = Vector3.up * -1.7f;
        tempRollBall.transform.localScale = Vector3.one;
        tempRollBall.SetActive(true);
        Vector3 _KinghtPos = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
        _KinghtPos.y = 0;
        PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition = _KinghtPos;
    }

    /// <summary>
    /// Leaves the scale alone and destroys the ball after 0.1 s. The player must have a child named
    /// "Quad", otherwise the Find result is null and the last line throws.
    /// </summary>
    private void overVariation()
    {
        Animation anim = PlayerManager.Instance.CurrentPlayerinfo.anim;
        anim.CrossFadeQueued("Run2", 0.2f, QueueMode.PlayNow, PlayMode.StopSameLayer);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("Run");
        Vector3 curScale = PlayerManager.Instance.CurrentPlayerinfo.transform.localScale;
        Vector3 _KinghtPos = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
        _KinghtPos.y = 0;
        PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition = _KinghtPos;
        GameManger.Instance.runState = RunningState.Default;
        if (tempRollBall != null)
        {
            Destroy(tempRollBall, 0.1f);
        }
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(true);
    }

    /// <summary>
    /// Drains CDFastRoll linearly at 1/limitTime per second, then hides it.
    /// </summary>
    IEnumerator CloseVariationSlider(float limitTime)
    {
        if (PowerTimeCtr.Instance.CDFastRoll.gameObject.activeSelf)
        {
            float times = 0;
            float sliderValue = PowerTimeCtr.Instance.CDFastRoll.fillAmount;
            while (times <= limitTime * sliderValue)
            {
                times += Time.deltaTime;
                PowerTimeCtr.Instance.CDFastRoll.fillAmount = sliderValue - times / limitTime;
                yield return 1;
            }
            PowerTimeCtr.Instance.CDFastRoll.gameObject.SetActive(false);
        }
        else
            yield return null;
    }

    /// <summary>
    /// Does nothing when already disabled; it neither records distance nor waits for a boss.
    /// </summary>
    public void PauseAI()//AI暂停
    {
        if (this.enabled == false) return; 
        AIMgr.Instance.FeibiaoAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
        this.enabled = false;
    }

    /// <summary>
    /// Only forwards the stop to FeibiaoAI, disables this component and clears deltaDis; running
    /// coroutines and the player's state are left as they are.
    /// </summary>
    public void ForceStop()
    {
        AIMgr.Instance.FeibiaoAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
        this.enabled = false;
        deltaDis = 0;
    }
    /// <summary>
    /// After the delay, shows followers and calls BossOpen only when MultiBody and FastRun are off
    /// and no boss is shown, then drains the gauge.
    /// </summary>
    IEnumerator showFallow()
    {
        int len = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length;

        //如果和多身体同时出现，显示会错乱，所以延时0.3秒
        yield return new WaitForSeconds(0.3f);

        if (!AIMgr.Instance.MultiBodyAI.enabled && !AIMgr.Instance.FastRun.enabled && !BossMgr.Instance.BossShow)
        {
            PlayerManager.Instance.ShowZombieFallow();
            yield return new WaitForSeconds(0.01f);
            //受多身体影响
            TouchScreen.Instance.BossOpen();
        }

        // Lowers the fill by 0.1 per frame, e.g. 0.55 → 0.45 → 0.35 → 0.25 → 0.15 → 0.05, then
        // hides it.
        while (PowerTimeCtr.Instance.CDFastRoll.fillAmount >= 0.1f)
        {
            PowerTimeCtr.Instance.CDFastRoll.fillAmount -= 0.1f;
            yield return 1;
        }
        PowerTimeCtr.Instance.CDFastRoll.gameObject.SetActive(false);
    }
}
