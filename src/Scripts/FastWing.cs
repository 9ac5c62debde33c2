/*
 * Runs a wing power-up flight. On enable it sets forward speed to 200, picks the wing kind and
 * starts one of two coroutines; a wing found in PropMgr's random tool list costs no saved stock.
 * Each coroutine hides the follower objects one per frame, attaches a particle effect and a wing
 * copy, and flies until the run distance passes a fixed end point while the prop hint counts down.
 * It then removes the wing and brings the followers back. The DWing path also carries a magnet and
 * takes its length from the upgrade table; ForceStop tears a flight down at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FastWing : MonoBehaviour {
	
	public Transform Partical;
	
	//飞行速度
	[SerializeField]
	public float Speed;
	//起飞距离
	public float dis=500;
	
	public GameObject Wing;
	/// <summary>
	/// Kept so ForceStop can destroy these objects when a flight is cut short.
	/// </summary>
	private GameObject tempRWing;
	private GameObject tempDWing;
	private GameObject tempMagnet;
	
	/// <summary>
	/// Set once the remaining distance drops under 200, so StartFlash runs only once per flight.
	/// </summary>
	private bool ShowFlash;
	
	[SerializeField]
	private Texture2D RwingTexture;
	
	[SerializeField]
	private Texture2D DwingTexture;
	
	[SerializeField]
	private Material WingMaterial;
	
	/// <summary>
	/// Wing kind taken from the random tool list; when it matches the chosen wing, no saved stock
	/// is spent.
	/// </summary>
	private ToolsInshopType typeL;
	
	/// <summary>
	/// Base length for the RWing flight; DisForDwing is replaced in OnEnable by the upgrade entry
	/// for the saved DemoWing level.
	/// </summary>
	private float DisForRwing = 1000;
	private float DisForDwing = 2000;
	
	private void OnEnable(){
		ShowFlash=false;
		PlayerCtr.Instance.ForwardSpeed=200;
		// Clears any earlier flight coroutine before a new one starts.
		StopAllCoroutines();
        List<int> list = PropMgr.Instance.RandomStToolsList;
        bool IsWingList = false;
		// Only the first RWing or DWing in the list counts.
		for(int i=0;i<list.Count;i++){
			ToolsInshopType var = (ToolsInshopType)list[i];
			if(var==ToolsInshopType.RWing || var==ToolsInshopType.DWing){
				IsWingList = true;
				typeL=var;
				break;
			}
		}
		// DWing wins when both are available, whether owned or given by the list.
		if(PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.DWing)>0 || typeL==ToolsInshopType.DWing){
			int level=SPPrefs.GetInt(UpdateToolType.DemoWing+"_LV",0);
			object data=ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.DemoWing,level);
			DemoWingSt item = (DemoWingSt)data;
			DisForDwing=item.Meter;
			StartCoroutine("CalcDisDwing");
			WingMaterial.mainTexture=DwingTexture;
				PropHint.Instance.ShowPropProgress(ToolsInshopType.DWing);
		}else if(PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.RWing)>0 || typeL==ToolsInshopType.RWing){
			StartCoroutine("CalcDisRwing");
			WingMaterial.mainTexture=RwingTexture;
			PropHint.Instance.ShowPropProgress(ToolsInshopType.RWing);
		}
		SoundManager.Instance.PlayOneShot(EffectMusicType.Smook);
	}
	
	private IEnumerator CalcDisRwing() {
		// The saved count drops by one only when the wing was not given by the random list.
		if(typeL!=ToolsInshopType.RWing){
			//背包中的数量--
			int num=SPPrefs.GetInt(ToolsInshopType.RWing.ToString(),0);
			num--;
			SPPrefs.SetInt(ToolsInshopType.RWing.ToString(),num);
		}
		int len = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length;
		TouchScreen.Instance.BossClose ();
		// Each yield of 100 waits one frame, so followers are hidden one per frame; null slots are
		// skipped without waiting.
		for (int i = 0; i < len; i++) {			
			if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i]!=null){
				if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i].childCount>0){
					PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i].GetChild(0).gameObject.SetActive(false);
				}
				yield return 100;
			}
		}
		GameObject Eff=Instantiate(Partical.gameObject) as GameObject;
		Eff.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		Eff.transform.localPosition = new Vector3(0,1.8f,-0.6f);
		Eff.transform.localScale = Vector3.one;
		Eff.SetActive(true);
		GameObject Dgwing = Instantiate(Wing) as GameObject;
		Dgwing.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.DgWingParent;
		Dgwing.transform.localPosition = Vector3.zero;
		Dgwing.transform.localScale = Vector3.one;
		Dgwing.transform.localEulerAngles = Vector3.zero;
		tempRWing=Dgwing;
		Dgwing.SetActive(true);
		PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(false);
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("fly",0.1f,QueueMode.PlayNow);
		
		PlayerManager.Instance.ShowFastEff();
		
		// Example: length 1000 with ToolsAddtive 0.5 ends the flight 1500 past the current
		// distance; the hint shows whole meters left and starts flashing under 200.
		float endDis=PlayerDataMgr.SingleDistance + DisForRwing*(1+PlayerManager.ToolsAddtive);
		while(PlayerDataMgr.SingleDistance<endDis){
			PropHint.Instance.UpdateWingPropProgress((int)(endDis-PlayerDataMgr.SingleDistance));
			if((int)(endDis-PlayerDataMgr.SingleDistance)<200&&!ShowFlash){
				ShowFlash=true;
				PropHint.Instance.StartFlash();
			}
			yield return 1;
		}
		// Disabling leaves this coroutine running, so the cleanup below still happens.
		enabled=false;
		PlayerManager.Instance.HideFasteff();
		Destroy(Dgwing,0.1f);
		PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(true);
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2",0.1f,QueueMode.PlayNow);
		yield return new WaitForSeconds(0.01f);
		TouchScreen.Instance.BossOpen ();
		ZombieFallow zf=PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<ZombieFallow>();
		// Each follower point is moved to the first AnimPt of the player's ZombieFallow before its
		// child is shown again, one per frame.
		for (int i = 0; i < len; i++) {			
			PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i].position=zf.AnimPt[0].position;
			if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount>0){
				PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(true);
			}
			yield return 100;
		}
		PropHint.Instance.HidePropProgress();
		PowerUIMove.Instance.MoveToBeSeen();
		ShowFlash=false;
	}
	
	IEnumerator CalcDisDwing(){
		if(typeL!=ToolsInshopType.DWing){
			//背包中的数量--
			int num=SPPrefs.GetInt(ToolsInshopType.DWing.ToString(),0);
			num--;
			SPPrefs.SetInt(ToolsInshopType.DWing.ToString(),num);
		}
		#region  磁铁
		// Instantiate names this object "FlyMagnet(Clone)", the name FastRun's overFly searches
		// for to remove it.
		GameObject objMgnet=Instantiate(Resources.Load("LoadPfb/FlyMagnet"))as GameObject;
		objMgnet.transform.parent=PlayerManager.Instance.CurrentPlayerinfo.transform;
		objMgnet.transform.localScale=new Vector3(1,1,1);
		objMgnet.transform.localPosition = Vector3.zero;
		
		objMgnet.gameObject.SetActive(true);
		tempMagnet=objMgnet;
		#endregion
		int len = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length;
		TouchScreen.Instance.BossClose ();
		for (int i = 0; i < len; i++) {			
			if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i]!=null){
				if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i].childCount>0){
					PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i].GetChild(0).gameObject.SetActive(false);
				}
				yield return 100;
			}
		}
		GameObject Eff=Instantiate(Partical.gameObject) as GameObject;
		Eff.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		Eff.transform.localPosition = new Vector3(0,1.8f,-0.6f);
		Eff.transform.localScale = Vector3.one;
		Eff.SetActive(true);

		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("fly",0.1f,QueueMode.PlayNow);
		
		GameObject Dgwing = Instantiate(Wing) as GameObject;
		Dgwing.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.DgWingParent;
		Dgwing.transform.localPosition = Vector3.zero;
		Dgwing.transform.localScale = Vector3.one;
		Dgwing.transform.localEulerAngles = Vector3.zero;
		tempDWing=Dgwing;
		Dgwing.SetActive(true);
		PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(false);
		
		PlayerManager.Instance.ShowFastEff();
		
		float endDis=PlayerDataMgr.SingleDistance + DisForDwing*(1+PlayerManager.ToolsAddtive);
		while(PlayerDataMgr.SingleDistance<endDis){
			PropHint.Instance.UpdateWingPropProgress((int)(endDis-PlayerDataMgr.SingleDistance));
			if((int)(endDis-PlayerDataMgr.SingleDistance)<200&&!ShowFlash){
				ShowFlash=true;
				PropHint.Instance.StartFlash();
			}
			yield return 1;
		}
		// In this path touch is reopened as soon as the flight ends, and Qizi stays hidden until
		// the followers are back.
		TouchScreen.Instance.BossOpen ();
		enabled=false;
		PlayerManager.Instance.HideFasteff();
		Destroy(Dgwing,0.1f);
		Destroy(objMgnet,0.1f);
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2",0.1f,QueueMode.PlayNow);
		
		// A second particle burst marks the landing.
		GameObject Eff2=Instantiate(Partical.gameObject) as GameObject;
		Eff2.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		Eff2.transform.localPosition = new Vector3(0,1.8f,-0.6f);
		Eff2.transform.localScale = Vector3.one;
		Eff2.SetActive(true);

		yield return new WaitForSeconds(0.01f);
		ZombieFallow zf=PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<ZombieFallow>();
		for (int i = 0; i < len; i++) {			
			PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i].position=zf.AnimPt[0].position;
			if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount>0){
				PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(true);
			}
			yield return 100;
		}
		PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(true);
		
		PropHint.Instance.HidePropProgress();
		PowerUIMove.Instance.MoveToBeSeen();
		ShowFlash=false;
	}
	
	/// <summary>
	/// Hides the progress hint, stops the coroutines, destroys any tracked wing or magnet after 0.1
	/// seconds and restores the followers within a single frame.
	/// </summary>
	public void ForceStop(){
		
		PropHint.Instance.HidePropProgress();
		ShowFlash=false;
		enabled=false;
		StopAllCoroutines();
		if(tempDWing!=null){
			Destroy(tempDWing,0.1f);
		}
		if(tempRWing){
			Destroy(tempRWing,0.1f);
		}
		if(tempMagnet){
			Destroy(tempMagnet,0.1f);
		}
		ZombieFallow zf=PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<ZombieFallow>();
		for (int i = 0; i < 20; i++) {			
			PlayerManager.Instance.CurrentPlayerinfo.ZombiePt [i].position=zf.AnimPt[0].position;
			if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount>0){
				PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(true);
			}
		}
		PlayerManager.Instance.HideFasteff();
		PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(true);
	}
}
