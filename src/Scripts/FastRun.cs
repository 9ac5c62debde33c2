/*
 * Runs a timed flight skill. When the component is enabled, it force-stops every other active
 * skill, shows the current player's wing and starts EnableFastForwardCnt, which holds forward
 * speed at 180 until the distance covered since Startdis reaches the target length, updating the
 * skill bar with the fraction left. The flight ends through overFly, which lands the player, hides
 * the wing and restores the run animation. PauseAI and ContinueAI bracket a boss fight: the
 * distance already flown is kept in deltaDis and Startdis is shifted back by it, so the flight
 * resumes where it stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FastRun : MonoBehaviour {
	
	/// <summary>
	/// Added to the flight length in every check of EnableFastForwardCnt.
	/// </summary>
	private int unfinishedDistance;
	/// <summary>
	/// Distance reading the current flight is counted from; moving it back makes part of the length
	/// count as already flown.
	/// </summary>
	private float Startdis;
	
	public GameObject Effect;
	
	[SerializeField]
	private Transform wingTran;
	/// <summary>
	/// Static so RunToLeft, RunToRight and the NormalRun methods can reach the wing without an
	/// instance; it holds the wing of whichever instance last set it.
	/// </summary>
	private static Animation wingAnim;
	private bool EnterBossPause;
	/// <summary>
	/// Distance already flown before a boss pause, carried into the next start so the flight does
	/// not begin again from zero.
	/// </summary>
	private float deltaDis;
	
	/// <summary>
	/// Base flight length, replaced in OnEnable; the target is this times (1 +
	/// PlayerManager.ToolsAddtive) plus unfinishedDistance.
	/// </summary>
	public int FastForwardDis = 500;
	public static bool IsChangePlayer=false;
	private void OnEnable(){
		// The pet checks run in order, so the first pet in use sets the length; the tutorial check
		// after them overrides any pet with 1000.
		if(PlayerDataMgr.Instance.GetPetUseState(PetAnimalType.One)){
			FastForwardDis=800;
		}else if(PlayerDataMgr.Instance.GetPetUseState(PetAnimalType.Two)){
			FastForwardDis=1500;
		}else if(PlayerDataMgr.Instance.GetPetUseState(PetAnimalType.Three)){
			FastForwardDis=2200;
		}
		if(TutorialMgr.Instance.IsTutorial || (SPPrefs.GetInt("AfterTutorial",0)==1)){
			FastForwardDis=1000;
		}
		// Each other skill that is still running is stopped first, so only this flight drives
		// speed, animation and followers.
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
		if(AIMgr.Instance.PoliceEnergeAI.enabled){
			AIMgr.Instance.PoliceEnergeAI.gameObject.GetComponent<PoliceVariation>().ForceStop();
		}
		if(AIMgr.Instance.AXMEnergeAI.enabled){
			AIMgr.Instance.AXMEnergeAI.gameObject.GetComponent<Zhaohuan>().ForceStop();
		}
		if(AIMgr.Instance.STEnergeAI.enabled){
			AIMgr.Instance.STEnergeAI.gameObject.GetComponent<FlyLc>().ForceStop();
		}
		if(AIMgr.Instance.QingEnergeAI.enabled){
			AIMgr.Instance.QingEnergeAI.gameObject.GetComponent<qingWL>().ForceStop();
		}
		if(AIMgr.Instance.GuiEnergeAI.enabled){
			AIMgr.Instance.GuiEnergeAI.gameObject.GetComponent<TurtleZH>().ForceStop();
		}
		deltaDis=0;
		wingTran=PlayerManager.Instance.CurrentPlayerinfo.WingObj.transform;
		wingTran.gameObject.SetActive(true);
		wingAnim=wingTran.GetComponentInChildren<Animation>();
		IsChangePlayer=false;
		// The separate FastFowardAI skill is reset and turned off so it does not run alongside
		// this flight.
		AIMgr.Instance.FastFowardAI.SendMessage("ResetValue");
		AIMgr.Instance.FastFowardAI.enabled=false;
		StartCoroutine("EnableFastForwardCnt");
		EnterBossPause=false;
	}
	
	/// <summary>
	/// Refreshes the wing reference, turns FastFowardAI off, fills the bar and restarts the
	/// distance count from the current position, so a flight loop that is still running gets its
	/// full length again.
	/// </summary>
	public void AddDisLast(int Dis=500){
		if(wingTran)
		{
			wingAnim=wingTran.GetComponentInChildren<Animation>();
		}
		else
		{
			wingTran=PlayerManager.Instance.CurrentPlayerinfo.WingObj.transform;
			wingAnim=wingTran.GetComponentInChildren<Animation>();
		}
		if(AIMgr.Instance.FastFowardAI.enabled){
			AIMgr.Instance.FastFowardAI.SendMessage("ResetValue");
			AIMgr.Instance.FastFowardAI.enabled=false;
		}
		BLLMove.Instance.UpdateFastRunCd(1f);
		Startdis=PlayerDataMgr.SingleDistance;
	}
	
	/// <summary>
	/// Main flight loop. Example: FastForwardDis 500, ToolsAddtive 0.2 and no unfinished distance
	/// give a target of 600; after 150 flown the bar gets (600 - 150) / 600 = 0.75, and the loop
	/// exits at 600 or when the game leaves the running and paused states.
	/// </summary>
	IEnumerator EnableFastForwardCnt(){
		StartCoroutine("startFly");
		Startdis=PlayerDataMgr.SingleDistance-deltaDis;
		// Only the last value, 180, is in effect during the flight.
		PlayerCtr.Instance.ForwardSpeed=70;
		PlayerCtr.Instance.ForwardSpeed=180;
		
		if(PlayerManager.Instance.HideZombieFallow()){
			Debug.LogError("Hide Success!");
			// Gives the followers time to go away before the flight animation starts.
			yield return new WaitForSeconds(0.6f);
		}
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Che",0.3f,QueueMode.PlayNow,PlayMode.StopAll);
		while(PlayerDataMgr.SingleDistance-Startdis<FastForwardDis*(1+PlayerManager.ToolsAddtive)+unfinishedDistance &&
			(GameManger._CurrentGameState==GameState.GameRunning||GameManger._CurrentGameState==GameState.GamePause)){
			// While paused the loop only waits, leaving the bar and followers untouched until play
			// resumes.
			if(GameManger._CurrentGameState==GameState.GamePause){
				yield return 1;
			}else{
				float value=(FastForwardDis*(1+PlayerManager.ToolsAddtive)+unfinishedDistance-(PlayerDataMgr.SingleDistance-Startdis))/(FastForwardDis*(1+PlayerManager.ToolsAddtive)+unfinishedDistance);
				BLLMove.Instance.UpdateFastRunCd(value);
				PlayerManager.Instance.ForceHideFallow();
				yield return 1;
			}
		}
		StartCoroutine("overFly");
		if(PlayerManager.Instance.ShowZombieFallow()){
			Debug.LogError("SHow Success");
		}
		// Disabling does not stop this coroutine in Unity, so deltaDis is still reset below.
		enabled=false;
		deltaDis=0;
	}
	
	/// <summary>
	/// Stops the flight loop, empties the bar and plays the landing, but leaves the component
	/// enabled.
	/// </summary>
	public void ResetValue(){
		deltaDis=0;
		StopCoroutine("EnableFastForwardCnt");
		BLLMove.Instance.UpdateFastRunCd(0);
		StartCoroutine(overFly());
		EnterBossPause=false;
	}
	
	/// <summary>
	/// A player in the Variation state is scaled back to 5 if larger and put at height 0 before the
	/// state becomes Fly; one frame later the takeoff effect is spawned and the wing shown at full
	/// scale.
	/// </summary>
	IEnumerator startFly(){
		if(GameManger.Instance.runState==RunningState.Variation){
			//自动还原成功尺寸。
			Vector3 tempScale = PlayerManager.Instance.CurrentPlayerinfo.transform.localScale;
			if(tempScale.x>6.0f){
				PlayerManager.Instance.CurrentPlayerinfo.transform.localScale=new Vector3(5,5,5);
			}
			
			//修改成功大小的时候我们会减速，所以我们要赶紧把其纵坐标設置为0，才開始进行飞翔。
			Vector3 tempP = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
			tempP.y = 0;
			PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition = tempP;
			
			StartCoroutine("CloseShoeSlider",1f);
			GameManger.Instance.runState = RunningState.Default;
		}
		GameManger.Instance.runState=RunningState.Fly;
		Animation playerAnim = PlayerManager.Instance.CurrentPlayerinfo.anim;
		
		yield return 1;
		if(wingTran){
			if (Effect!=null){
				GameObject Ef = Instantiate(Effect) as GameObject;
				Ef.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
				Ef.transform.localPosition = new Vector3(0,1,0);
				Ef.SetActive(true);
				PlayerManager.Instance.ShowFastEff();
			}
			wingTran.localScale= Vector3.one;
			wingTran.gameObject.SetActive(true);
		
			SoundManager.Instance.PlayOneShot(EffectMusicType.Smook);
		}
	}
	
	public static void RunToLeft(){
		// The null checks make these calls do nothing until OnEnable or AddDisLast has found a
		// wing; the turn clip plays at once and its loop clip is queued to follow.
		if(wingAnim&&wingAnim.GetClip("LeftRun")){
			wingAnim.CrossFadeQueued(wingAnim.GetClip("LeftRun").name,0.2f,QueueMode.PlayNow);
		}
		if(wingAnim&&wingAnim.GetClip("LeftRunLoop")){
			wingAnim.CrossFadeQueued(wingAnim.GetClip("LeftRunLoop").name,0.2f,QueueMode.CompleteOthers);
		}
	}
	public static void RunToRight(){
		if(wingAnim&&wingAnim.GetClip("RightRun")){
			wingAnim.CrossFadeQueued(wingAnim.GetClip("RightRun").name,0.2f,QueueMode.PlayNow);
		}
		if(wingAnim&&wingAnim.GetClip("RightRunLoop")){
			wingAnim.CrossFadeQueued(wingAnim.GetClip("RightRunLoop").name,0.2f,QueueMode.CompleteOthers);
		}
	}
	
	public static void NormalRunFromLeft(){
		if(wingAnim&&wingAnim.GetClip("GoBackNormalRunFromLeft")){
			wingAnim.CrossFadeQueued(wingAnim.GetClip("GoBackNormalRunFromLeft").name,0.2f,QueueMode.PlayNow);
			
			// The return clip plays at half speed before NormalRun takes over.
			wingAnim["GoBackNormalRunFromLeft"].speed=0.5f;
		}
		if(wingAnim&&wingAnim.GetClip("NormalRun")){
			wingAnim.CrossFadeQueued(wingAnim.GetClip("NormalRun").name,0.2f,QueueMode.CompleteOthers);
		}
	}
	public static void NormalRunFromRight(){
		if(wingAnim&&wingAnim.GetClip("GoBackNormalRunFromRight")){
			wingAnim.CrossFadeQueued(wingAnim.GetClip("GoBackNormalRunFromRight").name,0.2f,QueueMode.PlayNow);
			wingAnim[wingAnim.GetClip("GoBackNormalRunFromRight").name].speed=0.5f;
		}
		if(wingAnim&&wingAnim.GetClip("NormalRun")){
			wingAnim.CrossFadeQueued(wingAnim.GetClip("NormalRun").name,0.2f,QueueMode.CompleteOthers);
		}
	}
	
	/// <summary>
	/// The landing effect is spawned only while the game is running, followed by a 0.2 second wait;
	/// then the wing is hidden and the FlyMagnet clone that FastWing's CalcDisDwing puts on the
	/// player is destroyed.
	/// </summary>
	IEnumerator overFly(){
		deltaDis=0;
		PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(true);
		if(Effect!=null&&GameManger._CurrentGameState==GameState.GameRunning){
			GameObject Ef = Instantiate(Effect) as GameObject;Ef.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
			Ef.transform.localPosition = new Vector3(0,1,-1f);
			Ef.SetActive(true); 
			yield return new WaitForSeconds(0.2f);
		}
		PlayerManager.Instance.HideFasteff();
		wingTran.localScale=Vector3.zero;
		wingTran.gameObject.SetActive(false);
		
		Transform flyMagnet = PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("FlyMagnet(Clone)");
		if(flyMagnet){
			Destroy(flyMagnet.gameObject,0.1f);
		}
		
		GameManger.Instance.runState = RunningState.Default;
		// The run animation is restored only when none of these three skills is enabled.
		if(!AIMgr.Instance.FastFowardAI.enabled&&!AIMgr.Instance.FastRollAI.enabled&&!AIMgr.Instance.MultiBodyAI.enabled){
			//还原动作为跑
			PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2",0.3f,QueueMode.PlayNow,PlayMode.StopAll);
		}
	}
	
	//进入boss攻击前该方法被调用。
	public void PauseAI(){
		// Does nothing unless a flight is running.
		if(!enabled){
			return;
		}
		Debug.LogError("FR-----------------------S");
		// Example: Startdis 1000 and distance 1250 give 250 flown; ContinueAI later puts Startdis
		// 250 behind the new distance, so the bar resumes at the same point.
		float DeltaDis=PlayerDataMgr.SingleDistance-Startdis;
		StopAllCoroutines();
		StartCoroutine("overFly");
		// StopAllCoroutines must come before this, or the boss wait would be cleared too; the wait
		// keeps running after enabled is set false because Unity does not stop a disabled
		// behaviour's coroutines.
		StartCoroutine("WaitForBossEnd",DeltaDis);
		enabled=false;
		BossMgr.Instance.hasMagicChange=true;
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2",0.3f,QueueMode.PlayNow);
	}
	IEnumerator WaitForBossEnd(float DeltaDis){
		//此处是等待boss出去。
		while(CellSceneMgr.BossStart && !CellSceneMgr.BossEnd){
			yield return 1;
		}
		ContinueAI(DeltaDis);
	}
	private void ContinueAI(float dis){
		// Setting enabled runs OnEnable, which zeroes deltaDis and restarts EnableFastForwardCnt;
		// deltaDis and Startdis are set after it so the restarted loop counts the distance already
		// flown.
		enabled=true;
		deltaDis=dis;
		Startdis=PlayerDataMgr.SingleDistance-deltaDis;
		BossMgr.Instance.hasMagicChange=false;
		Debug.LogError("FR-----------------------E");
	}
	
	/// <summary>
	/// Followers are shown again only when none of the eight listed skills is enabled; the skill
	/// bar is emptied in every case.
	/// </summary>
	IEnumerator showFallow(){
		if(!AIMgr.Instance.FastFowardAI.enabled&&!AIMgr.Instance.FastRollAI.enabled&&!AIMgr.Instance.MultiBodyAI.enabled&&!AIMgr.Instance.PoliceEnergeAI.enabled&&
		!AIMgr.Instance.AXMEnergeAI.enabled&&!AIMgr.Instance.STEnergeAI.enabled&&!AIMgr.Instance.QingEnergeAI.enabled&&!AIMgr.Instance.GuiEnergeAI.enabled){
			if(PlayerManager.Instance.ShowZombieFallow()){
				Debug.LogError("Show Success!!!");
			}
			yield return 1;
		}
		BLLMove.Instance.UpdateFastRunCd(0);
	}
	
	/// <summary>
	/// Cuts a running flight short: speed drops back to 70, every coroutine including a pending
	/// boss wait is stopped, then landing and follower display start afresh.
	/// </summary>
	public void ForceStop(){
		if(!enabled){ 
			return;
		}
		PlayerCtr.Instance.ForwardSpeed=70;
		StopAllCoroutines();
		StartCoroutine("overFly");
		StartCoroutine("showFallow");
		enabled=false;
		BossMgr.Instance.hasMagicChange=false;
		deltaDis=0;
	}
}
