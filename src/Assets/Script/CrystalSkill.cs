/*
 * Runs the rainbow dash. On enable it stops any other running abilities. A coroutine then holds
 * the player's forward speed at 200 and shows a rainbow object under the player until a
 * level-dependent distance has been covered, updating a countdown fill bar as it goes. PauseAI
 * parks the run while a scene boss is active and resumes it with the distance already covered.
 * ForceStop ends it at once and drains the bar over a few frames. Unity coroutines keep running
 * after their component is disabled, and both the boss wait and the bar drain rely on that.
 */
using UnityEngine;
using System.Collections;

public class InitiativeSkill : MonoBehaviour 
{
	/// <summary>
	/// Replaced in OnEnable by the Meter of the rainbow upgrade entry, so the value set here is
	/// overwritten before each run.
	/// </summary>
	public float InitiativeSkillDistance = 1000;

	/// <summary>
	/// Distance reading when the run began; the distance covered is SingleDistance minus this.
	/// </summary>
	private float startDis;
	private GameObject rainbow;

	void OnEnable () 
	{
		// The upgrade level defaults to 0 when nothing is saved, and the lookup result is cast to
		// RainBowSt, so the entry for this key must be of that type.
		int _initiativelv = SPPrefs.GetInt(UpdateToolType.RainBow+"_LV",0);
		object obj=ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.RainBow,_initiativelv);
		RainBowSt rain=(RainBowSt)obj;
		InitiativeSkillDistance=rain.Meter;
		if (AIMgr.Instance.FastFowardAI.enabled) {
			AIMgr.Instance.FastFowardAI.gameObject.GetComponent<FastFoward> ().ForceStop ();
		}
		if(AIMgr.Instance.FastRun.enabled)
		{
			AIMgr.Instance.FastRun.gameObject.GetComponent<FastRun>().ForceStop();
		}
		if(AIMgr.Instance.PoliceEnergeAI.enabled)
		{
			AIMgr.Instance.PoliceEnergeAI.gameObject.GetComponent<PoliceVariation>().ForceStop();
		}
		if(AIMgr.Instance.AXMEnergeAI.enabled)
		{
			AIMgr.Instance.AXMEnergeAI.gameObject.GetComponent<Zhaohuan>().ForceStop();
		}
		if(AIMgr.Instance.STEnergeAI.enabled)
		{
			AIMgr.Instance.STEnergeAI.gameObject.GetComponent<FlyLc>().ForceStop();
		}
		if(AIMgr.Instance.QingEnergeAI.enabled)
		{
			AIMgr.Instance.QingEnergeAI.gameObject.GetComponent<qingWL>().ForceStop();
		}
		if(AIMgr.Instance.GuiEnergeAI.enabled)
		{
			AIMgr.Instance.GuiEnergeAI.gameObject.GetComponent<TurtleZH>().ForceStop();
		}
		StartCoroutine ("enableInitiativeSkill");
	}

	IEnumerator enableInitiativeSkill()
	{
		PowerTimeCtr.Instance.CDRainBow.gameObject.SetActive(true);

		startDis = PlayerDataMgr.SingleDistance;
		PlayerCtr.Instance.ForwardSpeed = 70;
		float tempSpeed = PlayerCtr.Instance.ForwardSpeed;
		
		PlayerManager.Instance.ShowFastEff();
		
		PlayerCtr.Instance.ForwardSpeed = 200;
		// The rainbow is created once and reused when a run resumes after a boss; the end of a run
		// destroys it, so the next run creates a new one.
		if (rainbow == null) {
			rainbow = Instantiate (PlayerManager.Instance.CurrentPlayerinfo.Rainbow)as GameObject;
		}
		rainbow.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		rainbow.transform.localPosition = Vector3.zero;
		rainbow.transform.localScale = Vector3.one;
		rainbow.SetActive (true);
		SoundManager.Instance.PlayOneShot(EffectMusicType.Smook);
		SoundManager.Instance.PlayCaiHongSound();
		// Ends when the distance is covered or as soon as the game leaves GameRunning. Example:
		// with a distance of 1000 and 250 covered, the fill is 1 - 250/1000 = 0.75.
		while (PlayerDataMgr.SingleDistance - startDis < InitiativeSkillDistance&& GameManger._CurrentGameState == GameState.GameRunning) {
			PowerTimeCtr.Instance.CDRainBow.fillAmount = 
				1 - (PlayerDataMgr.SingleDistance - startDis) / InitiativeSkillDistance;

			// Reapplied every frame, so any other code that changes the speed in the meantime is
			// overridden.
			PlayerCtr.Instance.ForwardSpeed = 200;
			yield return 1;
		}

		SoundManager.Instance.StopCaiHongSound();
		
		// When FastRun is active at the end, the speed is left as FastRun set it.
		if(!AIMgr.Instance.FastRun.enabled)
		{
			PlayerCtr.Instance.ForwardSpeed = 70;
		}
		PlayerManager.Instance.HideFasteff();
		Destroy(rainbow);
		PowerTimeCtr.Instance.CDRainBow.gameObject.SetActive(false);
		this.enabled = false;
	}
	
	// 场景Boss出现暂停相关AI
	public void PauseAI()
	{
		if(!this.enabled)
		{
			return;
		}
		SoundManager.Instance.StopCaiHongSound();

		Debug.LogError("IS-----------------------S");
		rainbow.SetActive(false);
		
		// The covered distance is read before StopAllCoroutines ends the run loop, and it is
		// handed to the wait coroutine, which keeps running although the component is disabled
		// just after.
		float tempDis = PlayerDataMgr.SingleDistance - startDis;
		
		this.StopAllCoroutines ();
		StartCoroutine ("WaitForBossEnd", tempDis);
		//end
		
		this.enabled = false;

		PlayerManager.Instance.HideFasteff();
		
	}
	
	IEnumerator WaitForBossEnd(float DeltaDis)
	{
		//Wait For Distance
		while (CellSceneMgr.BossStart && !CellSceneMgr.BossEnd) {
			yield return 1;
		}
		
		ContinueAI (DeltaDis);
		
	}
	void ContinueAI(float dis)
	{
		
		// Re-enabling runs OnEnable, which restarts the run loop with startDis at the current
		// distance. The next line then moves startDis back by the distance covered before the
		// pause, so only the remainder is run. Example: 400 covered out of 1000 leaves 600.
		this.enabled = true;
		rainbow.SetActive(true);
		startDis = PlayerDataMgr.SingleDistance - dis;
		Debug.LogError("FR-----------------------E");
	}
	public void ForceStop()
	{
		if(!this.enabled)
		{
			return;
		}
		SoundManager.Instance.StopCaiHongSound();
		this.StopAllCoroutines ();

		rainbow.SetActive(false);
		this.enabled = false;

		PlayerManager.Instance.HideFasteff();
		PlayerCtr.Instance.ForwardSpeed = 70;

		StartCoroutine ("ResetRainBowSlider");
	}

	IEnumerator ResetRainBowSlider()

	{


		// Drops 0.1 per frame until the fill is below 0.1; for example, a fill of 0.55 takes five
		// frames.
		while (PowerTimeCtr.Instance.CDRainBow.fillAmount >= 0.1f) {
			PowerTimeCtr.Instance.CDRainBow.fillAmount -= 0.1f;
			yield return 1;
		}

		PowerTimeCtr.Instance.CDRainBow.gameObject.SetActive(false);

	}

}
