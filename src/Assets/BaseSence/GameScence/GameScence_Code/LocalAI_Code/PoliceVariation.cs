/*
 * Runs the Police transformation for Dis distance units. Enabling it force-stops other active
 * skills and starts ShowPcChange. That coroutine shows the robot on a policeCtr found on the
 * current player, hides the followers, and counts EnergeSlider down until the distance is covered.
 * ForceStop ends the skill early and eases the slider to zero. PauseAI suspends it for a boss
 * fight, and WaitForBossEnd resumes it with the remaining distance.
 */
using UnityEngine;
using System.Collections;

public class PoliceVariation : MonoBehaviour {	
	
	[SerializeField]
	private policeCtr Pctr;
	
	private float Startdis;
	[SerializeField]
	public float Dis = 1000.0f;
	private float deltaDis;
	
	void OnEnable(){
		if(AIMgr.Instance.MagnetAI.enabled){
			AIMgr.Instance.MagnetAI.gameObject.GetComponent<MagnetAI>().ForceStop();
		}
		
		if(AIMgr.Instance.Rainbow.enabled){
			AIMgr.Instance.Rainbow.gameObject.GetComponent<InitiativeSkill>().ForceStop();
		}
		
		if(AIMgr.Instance.FastFowardAI.enabled){
			AIMgr.Instance.FastFowardAI.gameObject.GetComponent<FastFoward>().ForceStop();
		}
		
		if(AIMgr.Instance.MultiBodyAI.enabled){
			AIMgr.Instance.MultiBodyAI.gameObject.GetComponent<MultiBody>().ForceStop();
		}

		if(AIMgr.Instance.FastRollAI.enabled){
			AIMgr.Instance.FastRollAI.gameObject.GetComponent<FastRoll>().ForceStop();
		}
		
		if(AIMgr.Instance.FastRun.enabled){
			AIMgr.Instance.FastRun.gameObject.GetComponent<FastRun>().ForceStop();
		}
		
		StopAllCoroutines();
		StartCoroutine("ShowPcChange");
		
		Debug.LogError("Change----------------------");
	}
	
		
	IEnumerator ShowPcChange()
	{
		SkillHint.Instance.ShowHint(Characters.Police);
		if(PlayerManager.Instance.transform.gameObject.activeSelf){			
			Pctr = PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<policeCtr>();				
			
			if(Pctr){
				Pctr.ShowRobot();			
				Pctr.StartFireMissile();
			}
		}
		
		if(PlayerManager.Instance.HideZombieFallow()==true){
			yield return new WaitForSeconds(0.6f);
		}
		
		
		Startdis = PlayerDataMgr.SingleDistance;
		// deltaDis is the distance already used before a pause. With Dis 1000 and deltaDis 400,
		// the run ends 600 units later and the slider starts at 0.6.
		float EndDis =  PlayerDataMgr.SingleDistance + Dis-deltaDis;
		
		while(PlayerDataMgr.SingleDistance < EndDis && (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GamePause)){
			UILT.Instance.EnergeSlider.value = (EndDis-PlayerDataMgr.SingleDistance)/Dis;
			PlayerManager.Instance.ForceHideFallow();
			yield return 1;
		}
				
		if(PlayerManager.Instance.ShowZombieFallow()){
			Debug.LogError("SHow Success");
		}
		
		this.enabled = false;
		
		UILT.Instance.ForceResetRide();
		
		if(Pctr){
			Pctr.HideRobot();
		}
		
		deltaDis = 0;
	}
	
	/// <summary>
	/// The slider falls at 1/limitTime per second. With limitTime 1 and the slider at 0.5, it
	/// reaches zero in about half a second.
	/// </summary>
	IEnumerator CloseEnergeSlider(float limitTime){
		if(UILT.Instance.EnergeSlider.value > 0.01f){
			
			float times = 0.0f;
			
			float sliderValue = UILT.Instance.EnergeSlider.value;
			
			while(times <= limitTime*sliderValue){
				times += Time.deltaTime;
				
				UILT.Instance.EnergeSlider.value = sliderValue - times/limitTime;
				yield return 1;
			}
			
			UILT.Instance.EnergeSlider.value = 0f;
		}
		else {
			yield return null;	
		}
		
	}
	
	public void ForceStop(){
		// While paused for a boss the component is disabled, so ForceStop does nothing and
		// WaitForBossEnd still resumes the skill afterwards.
		if(!enabled){
			return;	
		}
		
		StopAllCoroutines();
		StartCoroutine("CloseEnergeSlider", 1);
		
		if(Pctr){
			Pctr.HideRobot();
		}
		
		if(!AIMgr.Instance.FastFowardAI.enabled
			&& !AIMgr.Instance.FastRollAI.enabled
			&& !AIMgr.Instance.MultiBodyAI.enabled
			|| !AIMgr.Instance.FastRun.enabled){
				if(PlayerManager.Instance.ShowZombieFallow()){
					Debug.LogError("Show Success!!!");
				}
			}
		deltaDis = 0.0f;
		this.enabled = false;
		
		UILT.Instance.ForceResetRide();
	}
	
	public void PauseAI(){
		if(!this.enabled){
			return;			
		}
		
		if(Pctr){
			Pctr.HideRobot();
		}
		
		if(PlayerManager.Instance.ShowZombieFallow()){
			Debug.LogError("Show Success!!!");
		}
		
		// This is the distance covered so far, kept for the resume. hasMagicChange stays true
		// until ContinueAI clears it.
		float temp = PlayerDataMgr.SingleDistance - Startdis;
				
		StopAllCoroutines();
		
		StartCoroutine("WaitForBossEnd",temp);
		
		this.enabled = false;
		
		BossMgr.Instance.hasMagicChange = true;
		
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2", 0.3f, QueueMode.PlayNow, PlayMode.StopAll);
	}
		
	IEnumerator WaitForBossEnd(float DeltaDis){
		while(CellSceneMgr.BossStart && !CellSceneMgr.BossEnd){
			yield return 1;
		}
		ContinueAI(DeltaDis);
	}
	
	
	private void ContinueAI(float dis){
		// deltaDis must be set before enabling. Enabling runs OnEnable, which stops this coroutine
		// and restarts ShowPcChange, and ShowPcChange reads deltaDis for the remaining distance.
		deltaDis = dis;		
		this.enabled = true;	
		BossMgr.Instance.hasMagicChange = false;
	}	
}
