/*
 * When enabled, this component runs a scripted revival run for one of two props, GWill or DWill.
 * It looks for either prop in PropMgr's random list or in the purchased counts, reads a distance
 * from that tool's upgrade level, and starts one coroutine. That coroutine stops the player, moves
 * it to RevivePt, puts it on KulouLayer, clears the zombies and shows a 3-2-1 countdown. It then
 * runs a skull effect at speed 200 until the distance is covered, plays a die effect, restores
 * PlayerLayer, disables itself and sets GameOver. LocalTemp tracks spawned objects so that
 * OnEnable and Reset can remove leftovers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ½ÇÉ«ÉÏÏÂÀ¸³æ
/// </summary>
public class DeathRun : MonoBehaviour {
	/// <summary>
	/// Spawned at the player's position once after the setup wait and again on every countdown
	/// tick.
	/// </summary>
	public GameObject UnderRunPartical;
	/// <summary>
	/// Needs an Animation with the Jump, NormalRun, TurnLeft and TurnRight clips, and a
	/// ParticalColor component.
	/// </summary>
	public GameObject KulouRunObj;
	/// <summary>
	/// Needs a Die clip; it is destroyed two seconds after it is spawned.
	/// </summary>
	public GameObject KulouDieObj;
	[HideInInspector]
	public bool HasStart=false;
	/// <summary>
	/// Kept in a field so that both the end of the GWill run and Reset can destroy it.
	/// </summary>
	GameObject tempMagnet;
	/// <summary>
	/// Glow placed above and behind the player during the GWill run.
	/// </summary>
	public GameObject MagnetEff;
	GameObject tempMagnetEff;//ÀÛ»ý¹â»·Ð§¹û

	/// <summary>
	/// Default only: StartDeathRun overwrites it with DeathWillSt.Meter before CalcDwillDis reads
	/// it.
	/// </summary>
	[SerializeField]
	int DwillDis=1000;//Íä²ð·¨±¦¿É×ßµÄ¾àÀë
	/// <summary>
	/// Default only: StartDeathRun overwrites it with GolftSt.Meter before CalcGwillDis reads it.
	/// </summary>
	int GwillDis=2000;//¸ÖÌúÈýÍÑ·¨±¦¶¨µã
	/// <summary>
	/// Skulls spawned by a run; they are destroyed with a 0.1 s delay by OnEnable and Reset.
	/// </summary>
	Queue<GameObject> LocalTemp=new Queue<GameObject>();
	/// <summary>
	/// Set to the first GWill or DWill found in the random list; it keeps its previous value when
	/// the list holds neither.
	/// </summary>
	ToolsInshopType typeL;
	void OnEnable()
	{
		// Enabling the component is what triggers a run: it clears leftovers from an earlier run
		// first.
		PlayerManager.Instance.ForceChangeSpeed=false;
		foreach(GameObject t in LocalTemp)
		{
			Destroy(t,0.1f);
		}
		LocalTemp.Clear();
		HasStart=false;
		StartDeathRun();
	}
	
	/// <summary>
	/// ¿ªÊ¼±ÜÈÙÂ¥ÁË
	/// </summary>
	public void StartDeathRun()
	{
		// This local list hides the field of the same name, so the loop writes the field through
		// this.typeL.
		List<int> typeL=PropMgr.Instance.RandomStToolsList;
		bool isDwity_Gwiil=false;
		for (int i=0;i<typeL.Count;i++)
		{
			ToolsInshopType t=(ToolsInshopType)typeL[i];
			if(t==ToolsInshopType.GWill ||t==ToolsInshopType.DWill)
			{
				isDwity_Gwiil=true;
				this.typeL=t;
				break;
			}
		}

		HasStart =true;
		// Prevents two sequences from running at once when this method is called again.
		StopAllCoroutines();
		// GWill takes priority: if any GWill is owned or was picked, the GWill run starts even
		// when DWill is also available. If neither prop applies, no coroutine starts, although
		// HasStart stays true.
		if(PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.GWill)>0||this.typeL==ToolsInshopType.GWill)
		{
			// The level is read from the prefs key "<tool>_LV" and defaults to 0. The returned
			// info must be a GolftSt, or the cast fails.
			int level=SPPrefs.GetInt(UpdateToolType.golftWill+"_LV",0);
			object tempObj =ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.golftWill,level);
			GolftSt Sp=(GolftSt)tempObj;
			GwillDis=Sp.Meter;
			StartCoroutine("CalcGwillDis");
		}
		else if(PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.DWill)>0||this.typeL==ToolsInshopType.DWill)
		{
			// Same lookup as above, but the result must be a DeathWillSt.
			int level=SPPrefs.GetInt(UpdateToolType.deathWill+"_LV",0);
			object tempObj =ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.deathWill,level);
			DeathWillSt Sp=(DeathWillSt)tempObj;
			DwillDis=Sp.Meter;
			StartCoroutine("CalcDwillDis");
		}
	}
	
	/// <summary>
	/// Cycles on obj through three phases: NormalRun at speed 2, a TurnLeft cut at two thirds of
	/// its length, then a TurnRight cut the same way. Each phase is followed by a 1.5 s wait. The
	/// loop ends once the component is disabled or obj is destroyed.
	/// </summary>
	IEnumerator TurnHeadAnim(GameObject obj)
	{
		int cnt=0;
		while(enabled && obj!=null)
		{
		    // Keeps cnt within 0..2, so after case 2 raises it to 3 the cycle restarts at 0.
		    cnt%=3;
			switch (cnt)
			{
				case 0:
				obj.animation.Play("NormalRun");
				obj.animation["NormalRun"].speed=2f;
				++cnt;
				break;
			case 1:
				obj.animation.Play("TurnLeft");
				obj.animation["TurnLeft"].speed=1.5f;
				// For example, a 0.9 s TurnLeft clip is played for 0.6 s before switching back.
				yield return new WaitForSeconds(obj.animation["TurnLeft"].length*2f/3f);
				obj.animation.Play("NormalRun");
				obj.animation["NormalRun"].speed=2f;
				Debug.LogError("NormalRun2");
				++cnt;
				break;
			case 2:
				obj.animation.Play("TurnRight");	
				obj.animation["TurnRight"].speed=1.5f;
				yield return new WaitForSeconds(obj.animation["TurnRight"].length*2f/3f);
				obj.animation.Play("NormalRun");
				Debug.LogError("NormalRun3");
				obj.animation["NormalRun"].speed=2f;
				++cnt;
				break;
			}
			yield return new WaitForSeconds(1.5f);
		}
	}
	/// <summary>
	/// Íä²ð·¨±¦£»
	/// </summary>
	IEnumerator CalcDwillDis()
	{
		// When DWill came from the random list, nothing is charged. Otherwise one is taken off the
		// count stored under its enum name.
		if(typeL == ToolsInshopType.DWill)
		{
		}
		else
		{
			//Èç¹ûÊÇ½û¾þ¹ó×åÏÂÏÞÖÆ×÷ÓÃ
			int Cnum =SPPrefs.GetInt(ToolsInshopType.DWill.ToString(),0);
			Cnum--;
			SPPrefs.SetInt(ToolsInshopType.DWill.ToString(),Cnum);
		}
		
		// Stops forward movement before the player is repositioned.
		PlayerCtr.Instance.ForwardSpeed=0;
		yield return new WaitForSeconds(0.5f);
		Vector3 temp=PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
		temp.x=0;
		PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition=temp;
		// Hides the Quad child and toggles the player off and on, which re-runs its OnDisable and
		// OnEnable. The layer then changes for the length of the run.
		PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.SetActive(false);
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.SetActive(true);
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.layer=GameLayer.KulouLayer;

		// Moves the player parent to RevivePt in x and z while keeping its height. It then zeroes
		// the player's local transform so it stands at the parent's origin.
		Vector3 tempP_ParentPos=PlayerManager.Instance.transform.position;
		tempP_ParentPos.x=PlayerManager.Instance.RevivePt.position.x;
		tempP_ParentPos.z=PlayerManager.Instance.RevivePt.position.z;
		PlayerManager.Instance.transform.position=tempP_ParentPos;
		PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition=Vector3.zero;//ÖØÖÃ½ÇÉ«×ø±êµ½0,0,0µã£»
		PlayerManager.Instance.CurrentPlayerinfo.transform.localRotation=Quaternion.identity;

		yield return new WaitForSeconds(1f);
		// ¿ªÊ¼ÉÏÏÂµãÄÑ×ßÂ·
		GameObject obj=(GameObject)Instantiate(UnderRunPartical,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity);
		obj.SetActive(true);
		// At each ZombiePt, any ZombieDie below is destroyed after 1 s and the first child is
		// hidden. A non-instruction yield value waits one frame, so each point takes one frame.
		int len=PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length;
		for(int i=0;i<len;i++)
		{
			ZombieDie zd=PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>();
			if(zd!=null)
			{
				Destroy(zd.gameObject,1.0f);
			}
			if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount>0)
			{
				PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(false);
			}
			yield return 10;
		}

		// Countdown: each pass waits 0.05 s and adds 0.1, so it runs about 30 passes. The label
		// shows 3 - floor(Start): 3 while Start < 1, then 2, then 1. The loop exits early if the
		// state leaves GmaeDeathRun.
		PlayerCtr.Instance.ForwardSpeed=30;
		float Start=0;
		while(Start<3 && GameManger._CurrentGameState==GameState.GmaeDeathRun)
		{
			yield return new WaitForSeconds(0.05f);
			Start+=0.1f;
			GameObject obj2=(GameObject)Instantiate(UnderRunPartical,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity);
			obj2.SetActive(true);
			if(!(GameManger._CurrentGameState==GameState.GamePause))
			{
				UIMgr.Instance.TimeCntLabel.gameObject.SetActive(true);
				UIMgr.Instance.TimeCntLabel.text=(3-Mathf.FloorToInt(Start)).ToString();
			}

		}
		PlayerManager.Instance.ShowFastEff();
		//³öÀ´Á½¸öKulou
		GameObject KLRun=(GameObject)Instantiate(KulouRunObj);
		LocalTemp.Enqueue(KLRun);
		KLRun.transform.parent=PlayerManager.Instance.CurrentPlayerinfo.transform;
		KLRun.transform.localPosition=Vector3.zero;
		KLRun.animation.playAutomatically=false;
		KLRun.transform.localRotation=Quaternion.identity;
		KLRun.transform.localScale=new Vector3(1.8f,1.8f,1.8f);
		KLRun.GetComponent<ParticalColor>().ChangeToDwillColor();
		KLRun.SetActive(true);
		KLRun.animation.Play("Jump");
		KLRun.animation["Jump"].speed=1;
		yield return new WaitForSeconds(KLRun.animation["Jump"].length);
		KLRun.animation.Play("NormalRun");
		KLRun.animation["NormalRun"].speed=1.5f;
		UIMgr.Instance.TimeCntLabel.gameObject.SetActive(false);

		PlayerCtr.Instance.ForwardSpeed=200;

		// ¿ªÊ¼¼ÓËÙ£»ÌøÁË£»ÆðÀ´ÅÜÍù¹èÁ«¿¨µØÃæ£»
		int startDis=(int)PlayerDataMgr.SingleDistance;
		// TurnHeadAnim ends by itself once KLRun is destroyed below.
		StartCoroutine("TurnHeadAnim",KLRun);
		bool showLable=false;
		while((PlayerDataMgr.SingleDistance-startDis)<DwillDis && GameManger._CurrentGameState==GameState.GmaeDeathRun)
		{
			yield return 1;
		}
		Destroy(KLRun.gameObject);
		PlayerCtr.Instance.ForwardSpeed=20;

		// The die effect spawns at the player, scaled by 8 and turned to the parent's rotation.
		// Die plays at speed 5 under a 2 s wait.
		GameObject KulouDie=(GameObject)Instantiate(KulouDieObj,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity);
		LocalTemp.Enqueue(KulouDie);
		KulouDie.SetActive(true);
		KulouDie.transform.localScale=8*Vector3.one;
		KulouDie.transform.rotation=PlayerManager.Instance.transform.rotation;
		KulouDie.animation.Play("Die");
		KulouDie.animation["Die"].speed=5;
		yield return new WaitForSeconds(2);	

		PlayerManager.Instance.HideFasteff();
		//Á¬ÕÅµÄ¶¯»­Ò²ÆðÀ´£»
		Destroy(KulouDie);
		// Disabling the component here means the next enable calls OnEnable again and starts a
		// fresh run.
		this.enabled=false;
		
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.layer=GameLayer.PlayerLayer;	

		GameManger.Instance.ChangeGameState(GameState.GameOver);
		// Both tracked skulls are already destroyed at this point, so clearing only drops the
		// references.
		LocalTemp.Clear();
	}
	/// <summary>
	/// ¸ÖÌúÈýÍÑ¼ÆÊý
	/// </summary>
	IEnumerator CalcGwillDis()
	{
		// Same flow as CalcDwillDis, with four differences: it repositions before stopping,
		// destroys each zombie point's first child, attaches a magnet and glow, and does not
		// rotate the die effect.
		if(typeL == ToolsInshopType.GWill)
		{
		}
		else
		{
			//Èç¹ûÊÇ½û¾þ¹ó×åÏÂÏÞÖÆ×÷ÓÃ
			int Cnum =SPPrefs.GetInt(ToolsInshopType.GWill.ToString(),0);
			Cnum--;
			SPPrefs.SetInt(ToolsInshopType.GWill.ToString(),Cnum);
		}
		Vector3 tempP_ParentPos=PlayerManager.Instance.transform.position;
		tempP_ParentPos.x=PlayerManager.Instance.RevivePt.position.x;
		tempP_ParentPos.z=PlayerManager.Instance.RevivePt.position.z;
		PlayerManager.Instance.transform.position=tempP_ParentPos;
		PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition=Vector3.zero;//ÖØÖÃ½ÇÉ«×ø±êµ½0,0,0µã£»
		PlayerManager.Instance.CurrentPlayerinfo.transform.localRotation=Quaternion.identity;
		PlayerCtr.Instance.ForwardSpeed=0;
		yield return new WaitForSeconds(0.5f);
		Vector3 temp=PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
		temp.x=0;
		PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition=temp;
		PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.SetActive(false);
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.SetActive(true);
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.layer=GameLayer.KulouLayer;

		yield return new WaitForSeconds(1f);
		// ¿ªÊ¼ÉÏÏÂµãÄÑ×ßÂ·
		GameObject obj=(GameObject)Instantiate(UnderRunPartical,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity);
		obj.SetActive(true);
		int len=PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length;
		for(int i=0;i<len;i++)
		{
			if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount>0)
			{
				Destroy(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject,0.1f);
			}
			yield return 10;
		}
		
		PlayerCtr.Instance.ForwardSpeed=30;
		float Start=0;
		while(Start<3 && GameManger._CurrentGameState==GameState.GmaeDeathRun)
		{
			yield return new WaitForSeconds(0.05f);
			Start+=0.1f;
			GameObject obj2=(GameObject)Instantiate(UnderRunPartical,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity);
			obj2.SetActive(true);
			if(!(GameManger._CurrentGameState==GameState.GamePause))
			{
				UIMgr.Instance.TimeCntLabel.gameObject.SetActive(true);
				UIMgr.Instance.TimeCntLabel.text=(3-Mathf.FloorToInt(Start)).ToString();
			}
		}

		PlayerManager.Instance.ShowFastEff();
		//·Å³öÀ´ÈýÍÑ£»
		GameObject objMgnet=(GameObject)Instantiate(Resources.Load("LoadPfb/FlyMagnet"));
		objMgnet.transform.parent=PlayerManager.Instance.CurrentPlayerinfo.transform;
		objMgnet.transform.localScale=new Vector3(1f,1f,1f);
		objMgnet.transform.localPosition=Vector3.zero;
		objMgnet.gameObject.SetActive(true);

		//¼ÓÒ»¸ö¹â»·Ð§¹û£»
		GameObject Eff=(GameObject)Instantiate(MagnetEff);
		Eff.transform.parent=PlayerManager.Instance.CurrentPlayerinfo.transform;
		Eff.transform.localPosition=new Vector3(0,1.35f,-0.7f);
		Eff.transform.localScale=Vector3.one;

		// Stored in fields so that Reset can remove them if the run is cut short.
		tempMagnetEff=Eff;//¼ÇÂ¼Ï×Ñ¼
		tempMagnet=objMgnet;//¼ÇÂ¼Ï×Ñ¼
		
		//³öÀ´Á½¸öKulou
		GameObject KLRun=(GameObject)Instantiate(KulouRunObj);
		LocalTemp.Enqueue(KLRun);
		KLRun.transform.parent=PlayerManager.Instance.CurrentPlayerinfo.transform;
		KLRun.transform.localPosition=Vector3.zero;
		KLRun.animation.playAutomatically=false;
		KLRun.transform.localScale=new Vector3(1.8f,1.8f,1.8f);
		KLRun.GetComponent<ParticalColor>().ChangeToGwillColor();
		KLRun.SetActive(true);
		KLRun.animation.Play("Jump");
		KLRun.animation["Jump"].speed=1;
		yield return new WaitForSeconds(KLRun.animation["Jump"].length);
		KLRun.animation.Play("NormalRun");
		KLRun.animation["NormalRun"].speed=1.5f;
		UIMgr.Instance.TimeCntLabel.gameObject.SetActive(false);
		PlayerCtr.Instance.ForwardSpeed=200;
		
		// ¿ªÊ¼¼ÓËÙ£»ÌøÁË£»ÆðÀ´ÅÜÍù¹èÁ«¿¨µØÃæ£»
		int startDis=(int)PlayerDataMgr.SingleDistance;
		StartCoroutine("TurnHeadAnim",KLRun);
		bool showLable=false;
		while((PlayerDataMgr.SingleDistance-startDis)<GwillDis && GameManger._CurrentGameState==GameState.GmaeDeathRun)
		{
			yield return 1;
		}
		Destroy(KLRun.gameObject);
		PlayerCtr.Instance.ForwardSpeed=20;

		GameObject KulouDie=(GameObject)Instantiate(KulouDieObj,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity);
		LocalTemp.Enqueue(KulouDie);
		Destroy(tempMagnet,0.1f);
		Destroy(tempMagnetEff,0.1f);
		KulouDie.SetActive(true);
		KulouDie.transform.localScale=8*Vector3.one;
		KulouDie.animation.Play("Die");
		KulouDie.animation["Die"].speed=5;
		yield return new WaitForSeconds(2);	

		PlayerManager.Instance.HideFasteff();
		//Á¬ÕÅµÄ¶¯»­Ò²ÆðÀ´£»
		Destroy(KulouDie);
		this.enabled=false;
		
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.layer=GameLayer.PlayerLayer;	

		GameManger.Instance.ChangeGameState(GameState.GameOver);
		LocalTemp.Clear();
	}
	/// <summary>
	/// Aborts a run: stops every coroutine, including TurnHeadAnim, and removes the spawned
	/// objects. It does not set GameOver or clear LocalTemp. Unity also calls a method with this
	/// name in the editor.
	/// </summary>
	public void Reset()
	{
		StopAllCoroutines();
		foreach(GameObject t in LocalTemp)
		{
			Destroy(t,0.1f);
		}
		if(tempMagnet)
		Destroy(tempMagnet,0.1f);
		if(tempMagnetEff)
		Destroy(tempMagnetEff,0.1f);
		PlayerManager.Instance.HideFasteff();
		this.enabled=false;
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.layer=GameLayer.PlayerLayer;	
	}
}
