/*
 * Runs a clone skill over a fixed distance. Enabling it force-stops other active skills and marks
 * the player Protected. It then spawns a formation parent, whose TurtleArray children give one
 * slot position per clone, and StartShow fills the eight slots with MtBody copies. AutoAction
 * keeps moving and shuffling the clones while SkillCnt counts the distance down on the CDMtBody
 * gauge. When the distance runs out, ForceStop hands over to showFallow, which gathers the
 * remaining clones onto the player, destroys them and the formation, restores the zombie followers
 * and disables the component.
 */
using UnityEngine;
using System.Collections;

public class MultiBody : MonoBehaviour {
		
	public GameObject MtBody;
	
	/// <summary>
	/// The formation template's TurtleArray needs at least eight Child entries, one per clone slot.
	/// </summary>
	[SerializeField]
	private GameObject TurtleParent;
	private GameObject tempTp;
	
	[SerializeField]
	private GameObject turtleHideEff;
	
	/// <summary>
	/// Slot i follows Child[i] until AutoAction swaps targets. After its clone is destroyed, a slot
	/// compares equal to null through Unity's overloaded check, and every method here treats that
	/// as a lost clone.
	/// </summary>
	[SerializeField]
	private GameObject[] tempTurtle   = new GameObject[8];
	
	/// <summary>
	/// Set from enable until all eight clones are placed, and again during showFallow. While it is
	/// set, GetLeftTurtleNum reports 2.
	/// </summary>
	public 	bool  Protected = false;
	
	private	float SkillDis = 800;
	
	void OnEnable(){
		
		if(AIMgr.Instance.FastRun.enabled){
			AIMgr.Instance.FastRun.gameObject.GetComponent<FastRun>().ForceStop();
		}

		if(AIMgr.Instance.FastFowardAI.enabled){
			AIMgr.Instance.FastFowardAI.gameObject.GetComponent<FastFoward>().ForceStop();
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
		
		Protected = true;
		
		tempTp = (GameObject)GameObject.Instantiate(TurtleParent);
		tempTp.transform.parent = PlayerManager.Instance.transform;
		tempTp.transform.localPosition = new Vector3(0f, 0f, 0f);
		tempTp.transform.localRotation = Quaternion.identity;
		tempTp.SetActive(true);
		
		GameObject tempChange = (GameObject)GameObject.Instantiate(AIMgr.Instance.FeibiaoEff);
		tempChange.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		tempChange.transform.localPosition = Vector3.up*0.5f;
		SoundManager.Instance.PlayOneShot(EffectMusicType.Smook,0);	
		
		CloneTurtle();
		
		StartCoroutine("AutoAction");
		
		if(AIMgr.Instance.FastRun.enabled){
			AIMgr.Instance.FastRun.SendMessage("ResetValue");
			AIMgr.Instance.FastRun.enabled = false;
		}
		
		StartCoroutine("SkillCnt");
		
	}
	
	IEnumerator SkillCnt(){
		// With SkillDis 800 and ToolsAddtive 0.25 the skill lasts 1000 distance units, and the
		// gauge falls from 1 to 0. The loop also continues while the game is paused, and it
		// re-hides the followers every frame.
		float EndDis = PlayerDataMgr.SingleDistance + SkillDis *(1+PlayerManager.ToolsAddtive);
		
		while(PlayerDataMgr.SingleDistance < EndDis && (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GamePause)){
			PowerTimeCtr.Instance.CDMtBody.fillAmount = (EndDis-PlayerDataMgr.SingleDistance)/(SkillDis *(1+PlayerManager.ToolsAddtive));
			PlayerManager.Instance.ForceHideFallow();
			yield return 1;
		}
		PowerTimeCtr.Instance.CDMtBody.gameObject.SetActive(false);
		ForceStop();
	}
	
	private void CloneTurtle(){		
		StartCoroutine("StartShow");	
	}
	
	IEnumerator StartShow(){
		// The 0.6 second wait happens only when followers were actually hidden.
		if(PlayerManager.Instance.HideZombieFallow()){
			Debug.LogError("Hide Success!");				
			yield return new WaitForSeconds(0.6f);				
		}
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2", 0.3f, QueueMode.PlayNow, PlayMode.StopAll);
		
		// Clones are spawned 0.5 seconds apart, so filling all eight takes about four seconds.
		// Each clone starts on the default layer and moves to the zombie layer half a second
		// later, if it still exists.
		for(int i = 0; i< 8; i++){
			tempTurtle[i] = (GameObject)GameObject.Instantiate(MtBody);
			
			tempTurtle[i].name = "VLONE"+i;
			tempTurtle[i].transform.parent = PlayerManager.Instance.transform;
			tempTurtle[i].transform.position = (new Vector3(0f, -0.3f, 0f))+PlayerManager.Instance.CurrentPlayerinfo.transform.position;
			tempTurtle[i].transform.localScale = new Vector3(9,9,9);
			tempTurtle[i].transform.localRotation = Quaternion.identity;			
			
			tempTurtle[i].GetComponent<PostionFallow>().target = tempTp.GetComponent<TurtleArray>().Child[i].transform;

			tempTurtle[i].layer = GameLayer.DefaultLayer;
			
			tempTurtle[i].SetActive(true);
			tempTurtle[i].SendMessage("RandomOcurr", SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds(0.5f);
			
			if(tempTurtle[i]){
				tempTurtle[i].layer = GameLayer.ZombieLayer;
			}
		}
		
				
		// The formation starts moving, and Protected clears, only after the eighth clone is
		// placed.
		tempTp.GetComponent<TurtleArray>().startMove();
		
		Protected = false;
	}
	
	IEnumerator AutoAction(){
		// The four second delay roughly matches the time StartShow needs to place all eight
		// clones.
		yield return new WaitForSeconds(4.0f);
		int Turn = 1;
		
		// The condition stays true while the component exists, so the loop effectively ends only
		// through ForceStop's StopAllCoroutines.
		while(this.gameObject != null){
			
			
			
			// Slots 0 and 1 are refilled first, each from the lowest-indexed other live clone. For
			// example, if slot 0 is empty and 1 to 7 are alive, getRandomNotnullID(1) skips 1 and
			// moves clone 2 into slot 0.
			if(tempTurtle[0] == null){
				int ret = getRandomNotnullID(1);
				if(ret != -1){
					tempTurtle[ret].GetComponent<PostionFallow>().target = tempTp.GetComponent<TurtleArray>().Child[0].transform;
					
					tempTurtle[ret].SendMessage("RandomOcurr", SendMessageOptions.DontRequireReceiver);
										
					tempTurtle[0] = tempTurtle[ret];
					
					tempTurtle[ret] = null;
				}
			}
			
			if(tempTurtle[1] == null){
				int ret = getRandomNotnullID(0);
				
				if(ret != -1){
					tempTurtle[ret].GetComponent<PostionFallow>().target = tempTp.GetComponent<TurtleArray>().Child[1].transform;
					
					tempTurtle[ret].SendMessage("RandomOcurr", SendMessageOptions.DontRequireReceiver);
					
					tempTurtle[1] = tempTurtle[ret];
					
					tempTurtle[ret] = null;
				}
			}
			
			// Turns alternate, and each takes 0.5 seconds. Odd turns poke up to three slots 0.25
			// seconds apart; even turns cross two clones' targets. Random.Range with ints excludes
			// its upper bound, so Id2 never equals Id. For example, Id 6 with an offset of 5 gives
			// Id2 3 and Id3 4. Id 0 with Id2 1 gives Id3 0, which is skipped.
			if(Turn++%2 == 1){
				int Id = Random.Range(0,8);
				int Id2 = (Id + Random.Range(1,8))%8;
				int Id3 = ((Id + Id2)/2)%8;
				
											
				if(tempTurtle[Id] != null){
					
					tempTurtle[Id].SendMessage("RandomOcurr", SendMessageOptions.DontRequireReceiver);
	
				}
				yield return new WaitForSeconds(0.25f);
				
				
				if(tempTurtle[Id2] != null){					
					tempTurtle[Id2].SendMessage("RandomOcurr", SendMessageOptions.DontRequireReceiver);
				}
				yield return new WaitForSeconds(0.25f);
				
				if(Id3 != Id && Id3 != Id2){
					if(tempTurtle[Id3] != null){
						tempTurtle[Id3].SendMessage("RandomOcurr", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			else {
				
				int Id = Random.Range(0,8);
				int Id2 = (Id + Random.Range(1,8))%8;
				
							
				
				// Only the targets are swapped, not the array entries. Slot Id keeps its index but
				// now follows Child[Id2].
				if(tempTurtle[Id] != null){
					tempTurtle[Id].GetComponent<PostionFallow>().target = tempTp.GetComponent<TurtleArray>().Child[Id2].transform;
					tempTurtle[Id].SendMessage("RandomOcurr", SendMessageOptions.DontRequireReceiver);
					
					
				}
				
				if(tempTurtle[Id2] != null){
					tempTurtle[Id2].GetComponent<PostionFallow>().target = tempTp.GetComponent<TurtleArray>().Child[Id].transform;
					tempTurtle[Id2].SendMessage("RandomOcurr", SendMessageOptions.DontRequireReceiver);
				}
							
				yield return new WaitForSeconds(0.5f);
			}		
		}		
	}
	
	/// <summary>
	/// Each surviving clone is pulled onto the player and told to Roll, one per frame. Yielding a
	/// plain value waits a frame in Unity.
	/// </summary>
	IEnumerator showFallow(){
		Protected = true;
		if(tempTp != null){
			tempTp.transform.localPosition = Vector3.zero;		
		}
		
		for(int i = 0; i< 8; i++){
			if(tempTurtle[i] != null)
			{
				tempTurtle[i].GetComponent<PostionFallow>().target = PlayerManager.Instance.CurrentPlayerinfo.transform;
				tempTurtle[i].GetComponent<PostionFallow>().distance = 0f;
				tempTurtle[i].GetComponent<PostionFallow>().HorizoinDamping = 15.0f;
				tempTurtle[i].SetActive(true);
				tempTurtle[i].SendMessage("Roll", SendMessageOptions.DontRequireReceiver);
				yield return 100;
			}	
		}
		yield return new WaitForSeconds(0.8f);
		
		GameObject Eff = (GameObject)GameObject.Instantiate(turtleHideEff);
		Eff.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		Eff.transform.localPosition = new Vector3(0,0.09f,0);

		for(int i = 0; i< 8; i++){
			if(tempTurtle[i] != null){
				Destroy(tempTurtle[i], 0.1f);		
			}
		}
		
		if(tempTp != null){
			Destroy(tempTp, 0.1f);
		}
		
		int len = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length;
		yield return new WaitForSeconds(0.3f);
		// Followers come back only if fast roll and fast run are inactive, no boss is showing, and
		// the game is running. BossOpen below also depends only on fast roll being inactive.
		if(!AIMgr.Instance.FastRollAI.enabled && !AIMgr.Instance.FastRun.enabled && !BossMgr.Instance.BossShow
			&& GameManger._CurrentGameState == GameState.GameRunning){
			PlayerManager.Instance.ShowZombieFallow();
		}
		
		yield return new WaitForSeconds(0.01f);
		if(!AIMgr.Instance.FastRollAI.enabled)
		{
			TouchScreen.Instance.BossOpen();
		}		
		
		// The gauge drops 0.1 per frame while it is at least 0.1. From 0.35 it goes to 0.25, 0.15
		// and 0.05, and then it is hidden.
		while(PowerTimeCtr.Instance.CDMtBody.fillAmount >= 0.1f){
			 PowerTimeCtr.Instance.CDMtBody.fillAmount -= 0.1f;
			 yield return 1;
		}
		PowerTimeCtr.Instance.CDMtBody.gameObject.SetActive(false);
		Protected = false;
		this.enabled = false;		
	}
	
	public int GetLeftTurtleNum(){
		if(Protected){
			return 2;
		}
		
		int LeftNum = 0;
		
		for(int i = 0; i< 8; i++){
			if(tempTurtle[i] != null){
				LeftNum++;
			}
		}
		
		return LeftNum;
	}
	
	/// <summary>
	/// This stops SkillCnt, AutoAction and an unfinished StartShow together. showFallow then sets
	/// Protected again on its own.
	/// </summary>
	public void ForceStop(){
		StopAllCoroutines();
		
		StartCoroutine("showFallow");
	}
	
	/// <summary>
	/// Returns the first live clone in slot order, or null when none remain.
	/// </summary>
	public Transform RandomGetFenshen(){
		for(int k = 0; k < 8; k++){
			if(tempTurtle[k] !=null ){
				return tempTurtle[k].transform;				
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first empty slot index, or -1 when all eight are filled.
	/// </summary>
	public int GetNullPosition(){
		int ret = -1;
		for(int k = 0; k < 8; k++){
			if(tempTurtle[k] == null ){
				return k;				
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Returns the lowest live slot other than k, or -1 if there is none.
	/// </summary>
	private int getRandomNotnullID(int k){
		int ret = -1;
		
		for(int i = 0; i< 8; i++){
			if(tempTurtle[i] != null && i!=k){
				return i;
			}
		}
		
		return ret;
	}
}
