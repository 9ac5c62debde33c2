/*
 * A distance-limited turtle power-up. Enabling it force-stops any other active power-up in AIMgr,
 * then ShowSTChange starts the TurtleCtr attack, hides the following zombies, loops the GodMode
 * animation and runs until the player has covered Dis minus any carried-over deltaDis, updating
 * the energy slider each frame. ForceStop ends it early and drains the slider. PauseAI suspends it
 * for a boss fight, and WaitForBossEnd re-enables it through ContinueAI. The stored deltaDis then
 * shortens the next run.
 */
using UnityEngine;
using System.Collections;

public class TurtleZH : MonoBehaviour {
	
	[SerializeField]
	private TurtleCtr TTctr;
	/// <summary>
	/// Distance reading when ShowSTChange last began. PauseAI subtracts it from the current
	/// distance to get how far this run already went.
	/// </summary>
	private float Startdis;

	[SerializeField]
	public float Dis = 1000;
	

	/// <summary>
	/// Distance already used before a boss pause. ContinueAI sets it, ShowSTChange subtracts it
	/// from Dis, and both ShowSTChange's end and ForceStop reset it to 0.
	/// </summary>
	float deltaDis;
	
	void OnEnable()
	{
		if(AIMgr.Instance.MagnetAI.enabled)
		{
			AIMgr.Instance.MagnetAI.gameObject.GetComponent<MagnetAI>().ForceStop();
		}
		if(AIMgr.Instance.Rainbow.enabled)
		{
			AIMgr.Instance.Rainbow.gameObject.GetComponent<InitiativeSkill>().ForceStop();
		}
		if(AIMgr.Instance.FastFowardAI.enabled)
		{
			AIMgr.Instance.FastFowardAI.gameObject.GetComponent<FastFoward>().ForceStop();
		}
		if(AIMgr.Instance.MultiBodyAI.enabled)
		{
			AIMgr.Instance.MultiBodyAI.gameObject.GetComponent<MultiBody>().ForceStop();
		}
		if(AIMgr.Instance.FastRollAI.enabled)
		{
			AIMgr.Instance.FastRollAI.gameObject.GetComponent<FastRoll>().ForceStop();
		}
		if(AIMgr.Instance.FastRun.enabled)
		{
			AIMgr.Instance.FastRun.gameObject.GetComponent<FastRun>().ForceStop();
		}
		StopAllCoroutines();
		StartCoroutine("ShowSTChange");
		
	}
	
	IEnumerator ShowSTChange()
	{
        SkillHint.Instance.ShowHint(Characters.Turtle);
        if(PlayerManager.Instance.gameObject.transform.gameObject.activeSelf){
			
			TTctr = PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<TurtleCtr>();
            if (TTctr)
            {
                TTctr.StartAttack();
            }
		}
		// The 0.6 s wait happens only when HideZombieFallow returns true.
		if(PlayerManager.Instance.HideZombieFallow())
		{
			yield return new WaitForSeconds(0.6f);
		}
		if(PlayerManager.Instance.CurrentPlayerinfo.anim.GetClip("GodMode") != null)
		{
			PlayerManager.Instance.CurrentPlayerinfo.anim["GodMode"].wrapMode =WrapMode.Loop;
			PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("GodMode",0.2f,QueueMode.PlayNow,PlayMode.StopAll);
            PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("GodMode");
		}
		Startdis = PlayerDataMgr.SingleDistance;

        // Example: Dis 1000, deltaDis 300 and a distance of 5000 give EndDis 5700. The slider
        // starts at 0.7 and reaches 0 at 5700.
        float EndDis = PlayerDataMgr.SingleDistance + Dis-deltaDis;

		// The loop also ends as soon as the state is neither running nor paused, so the cleanup
		// below runs in that case too.
		while (PlayerDataMgr.SingleDistance < EndDis && (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GamePause))
		{
			UILT.Instance.EnergeSlider.value = (EndDis - PlayerDataMgr.SingleDistance) / Dis;
			PlayerManager.Instance.ForceHideFallow();
			yield return 1;
		}
		if(PlayerManager.Instance.ShowZombieFallow()) Debug.LogError("SHow Success");
		
		enabled = false;
		UILT.Instance.ForceResetRide();
		if(TTctr)
		{
			TTctr.StopAttack();
		}
		
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2",0.2f,QueueMode.PlayNow,PlayMode.StopSameLayer);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.CrossFade("Run");

        deltaDis = 0;
	}
	
	IEnumerator CloseEnergeSlider(float limitTime)
	{
		if(UILT.Instance.EnergeSlider.value > 0.01f)
		{
			float times = 0;
			float sliderValue = UILT.Instance.EnergeSlider.value;
			// Drains at 1/limitTime per second from the starting value. With limitTime 1 and a
			// value of 0.5, it runs about half a second, and the last line sets exactly 0.
			while(times <= limitTime*sliderValue)
			{
				times += Time.deltaTime;
				UILT.Instance.EnergeSlider.value = sliderValue - (times/limitTime);
				yield return 1;
			}
			UILT.Instance.EnergeSlider.value = 0;
			
		}else{yield return null;}
	}
	
	public void ForceStop()
	{

		if(!enabled) return;
		
		StopAllCoroutines();
		StartCoroutine("CloseEnergeSlider",1);
		if(TTctr)
		{
			TTctr.StopAttack();
		}
		
		if((!AIMgr.Instance.FastFowardAI.enabled && !AIMgr.Instance.FastRollAI.enabled&&!AIMgr.Instance.MultiBodyAI.enabled) || !AIMgr.Instance.FastRun.enabled )
		{
			if(PlayerManager.Instance.ShowZombieFallow()) Debug.LogError("Show Success!!!");

		}
		enabled = false;	
		UILT.Instance.ForceResetRide();
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2",0.2f,QueueMode.PlayNow,PlayMode.StopSameLayer);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.CrossFade("Run");
        deltaDis = 0;
	}
	
	
	public void PauseAI()
	{
		if(!enabled) return;
		if(TTctr)
		{
			TTctr.StopAttack();
		}
		
		if(PlayerManager.Instance.ShowZombieFallow()) Debug.LogError("Show Success!!!");
		
        // This local value is what WaitForBossEnd receives; ContinueAI later copies it into the
        // field.
        float deltaDis = (PlayerDataMgr.SingleDistance - Startdis);
		StopAllCoroutines();
		StartCoroutine("WaitForBossEnd",deltaDis);
		enabled = false;
		BossMgr.Instance.hasMagicChange = true;
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2",0.2f,QueueMode.PlayNow,PlayMode.StopSameLayer);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.CrossFade("Run");
		
	}
	
	IEnumerator WaitForBossEnd(float DeltaDis)
	{
		// Waits one frame at a time while a boss fight is in progress. If no boss started, it
		// resumes on the first pass.
		while(CellSceneMgr.BossStart && !CellSceneMgr.BossEnd)
			yield return 1;
		
		ContinueAI(DeltaDis);
	}
	
	void ContinueAI(float dis)
	{
		deltaDis = dis;
		// Re-enabling triggers OnEnable again, which restarts ShowSTChange with the shortened
		// distance.
		enabled = true;
		BossMgr.Instance.hasMagicChange = false;
	}
}
