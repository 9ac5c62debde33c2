/*
 * Runs the magnet power-up for a distance set by its upgrade level. On enable it reads the Magnet
 * level from SPPrefs (0 if unset), takes the distance from the matching MagNetSt, attaches a
 * MagNet prefab to the current player and starts CalcTime. CalcTime drains the CDMagnet gauge as
 * the run distance grows, then WaitForLastmagnet destroys the prefab and disables the component.
 * PauseAI and ContinueAI split the effect around a boss fight through deltaDis.
 */
using UnityEngine;
using System.Collections;

public class MagnetAI : MonoBehaviour 
{
	[SerializeField]
	public  float MagnetDistance = 500.0f;
	private GameObject obj;	
	private float startdis;
	private float deltaDis;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		
	}	
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable(){
		int level = SPPrefs.GetInt(UpdateToolType.Magnet+"_LV", 0);

		object info = ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.Magnet,level);
		MagNetSt magNetSt = (MagNetSt)info;
		
		MagnetDistance = magNetSt.Meter;
		deltaDis = 0.0f;
		
		obj =(GameObject) Instantiate(Resources.Load("LoadPfb/MagNet"));
		obj.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = new Vector3(0,0.2f,-0.5f);
		obj.transform.localRotation = Quaternion.identity;
		
		obj.gameObject.SetActive(true);
		
		StopCoroutine("CalcTime");
		StartCoroutine("CalcTime", obj);
		
		PowerTimeCtr.Instance.CDMagnet.gameObject.SetActive(true);
		
		PowerTimeCtr.Instance.CDMagnet.fillAmount = 1.0f;
	}
	
	/// <summary>
	/// Adds the time.
	/// </summary>
	public void AddTime(){
		if(obj!=null){
			StopAllCoroutines();
			StartCoroutine("CalcTime", obj);
		}
	}
	
	/// <summary>
	/// Calcs the time.
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private IEnumerator CalcTime(GameObject obj){
		// deltaDis moves the start back so that a resumed run covers only what is left. With
		// MagnetDistance 500 and deltaDis 200, the loop ends 300 units later and the gauge starts
		// at 0.6.
		startdis = PlayerDataMgr.SingleDistance - deltaDis;
		
		while((PlayerDataMgr.SingleDistance - startdis) < MagnetDistance
		&& GameManger._CurrentGameState == GameState.GameRunning){
			yield return 1;
			obj.collider.enabled = true;
			PowerTimeCtr.Instance.CDMagnet.fillAmount = 1.0f-(PlayerDataMgr.SingleDistance - startdis)/MagnetDistance;
		}

		// Turning the collider off first stops new coins from being caught. The prefab is
		// destroyed only after the Magnet component's coin list has emptied.
		yield return StartCoroutine("WaitForLastmagnet");
		
		PowerTimeCtr.Instance.CDMagnet.gameObject.SetActive(false);
		
		deltaDis = 0.0f;
	}
	
	/// <summary>
	/// Forces the stop.
	/// </summary>
	public void ForceStop(){
		StopAllCoroutines();
		if(obj!=null){
			GameObject.Destroy(obj, 0.1f);
		}		
		 
		this.enabled = false;
		if(PowerTimeCtr.Instance.CDMagnet.gameObject.activeSelf){
			PowerTimeCtr.Instance.CDMagnet.gameObject.SetActive(false);				
		}

		deltaDis = 0.0f;
		
		
	}
	
	/// <summary>
	/// Waits for lastmagnet.
	/// </summary>
	/// <returns>
	/// The for lastmagnet.
	/// </returns>
	IEnumerator WaitForLastmagnet(){
		obj.collider.enabled = false;
		while(obj.GetComponent<Magnet>().MagenetCoinObjList.Count > 0){
			yield return 1;
		}
		
		Destroy(obj);
		this.enabled = false;
	}

	
	public void PauseAI(){
		if(!this.enabled){
			return;			
		}
		
		obj.SetActive(false);
		
		
		// In Unity, disabling a component does not stop its coroutines. WaitForBossEnd therefore
		// keeps polling the boss flags after the disable below, and later resumes with this
		// covered distance.
		float temp = PlayerDataMgr.SingleDistance - startdis;
				
		StopAllCoroutines();

		StartCoroutine("WaitForBossEnd",temp);
		
		this.enabled = false;
		
	}
			
	IEnumerator WaitForBossEnd(float DeltaDis){
		while(CellSceneMgr.BossStart && !CellSceneMgr.BossEnd){
			yield return 1;
		}
		ContinueAI(DeltaDis);
	}
	
	
	private void ContinueAI(float dis){
		// Enabling runs OnEnable first, which attaches a new prefab and zeroes deltaDis. That is
		// why the paused offset is assigned afterwards, before CalcTime restarts.
		this.enabled = true;
		obj.SetActive(true);
		deltaDis = dis;
		StopCoroutine("CalcTime");
		StartCoroutine("CalcTime", obj);
	}
}
