/*
 * Controls a boss plane. OnEnable sets its hit points from the game mode and scene count. Attack
 * starts AttackAnim, which flies in and then alternates bomb drops (OpenDoorAnim) with paired
 * missile shots (fire) while the object exists. BossDestroy ends the fight, resets the
 * CellSceneMgr boss flags, calls EndBoss and may spawn a reward object. ResetBossPlane tears the
 * plane down the same way without ending the boss. Instance is the last plane to run Awake.
 */
using UnityEngine;
using System.Collections;

public class PlaneMgr : MonoBehaviour {
	
	private enum AttackType : int{
		Tong,Bomb
	}
	public static PlaneMgr Instance;
	
	[SerializeField]
	private GameObject BombDoor;
	
	[SerializeField]
	private bool Opened;
	
	[SerializeField]
	private GameObject tong;
	
	[SerializeField]
	private GameObject FirePosL;
	[SerializeField]
	private GameObject FirePosR;
	[SerializeField]
	private GameObject FireObj;
	public GameObject SmookEff;
	public GameObject OnFireEff;
	public GameObject PlaneBody;
	
	[SerializeField]
	private GameObject DestroyEff;
	
	public ZhaohuanCtr MiniPlane;
	public GameObject AttachPos;
	public GameObject AttachPosL;
	[HideInInspector]
	public int PlaneHp = 10;
	private bool HasDestroy;
	private AttackType _At;


	
	[HideInInspector]
	void Awake(){
		Instance = this;
		HasDestroy = false;
	}
	
	void OnEnable(){
		Opened = false;
		HasDestroy = false;
		
		if(MainMenu.Instance._CurrentModel == GameMode.CG)
		{
			// CG and WJ use the same tiers by SceneIdCnt: 12 or more gives 14, 8 to 11 gives 12, 4
			// to 7 gives 10, and below 4 gives 8. For example, a count of 9 gives 12.
			if(CellSceneMgr.Instance.SceneIdCnt>=12){
				PlaneHp =14;
			}else if(CellSceneMgr.Instance.SceneIdCnt>=8){
				PlaneHp =12;
			}else if(CellSceneMgr.Instance.SceneIdCnt>=4){
				PlaneHp =10;
			}else{
				PlaneHp =8;
			}
		}else if(MainMenu.Instance._CurrentModel == GameMode.Normal)
		{
			PlaneHp =8;
		}else if(MainMenu.Instance._CurrentModel == GameMode.WJ)
		{
			if(CellSceneMgr.Instance.SceneIdCnt>=12){
				PlaneHp =14;
			}else if(CellSceneMgr.Instance.SceneIdCnt>=8){
				PlaneHp =12;
			}else if(CellSceneMgr.Instance.SceneIdCnt>=4){
				PlaneHp =10;
			}else{
				PlaneHp =8;
			}
		}
	}
	
	public void Attack(){
		StartCoroutine("AttackAnim");
	}

	public void ThrowBomb(){
		
		Opendoor();
	}
	
	public void ShowJR(){
		if(MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
		{
			// Only one such object may be pending in the delayed-delete queue. Otherwise it spawns
			// BossGiveHObj 250 units ahead of the player at 15× scale and queues it for deletion.
			if(GameManger.Instance.NeedDeletDelayObjQue.Count >=1)
				return ;
			GameObject tempNormalObj = Instantiate(BossMgr.Instance.BossGiveHObj) as GameObject;
			tempNormalObj.transform.position = PlayerManager.Instance.transform.position+PlayerManager.Instance.transform.forward*250;
			tempNormalObj.transform.parent = GameManger.Instance.transform;
			GameManger.Instance.NeedDeletDelayObjQue.Enqueue(tempNormalObj);
			GameManger.Instance.StartDelayDeletRoadObj();
			tempNormalObj.transform.localScale = Vector3.one*15f;
		}
		
	}
	
	
	public void Fire(){
		StartCoroutine("fire");
	}
	
	
	
	public void ResetBossPlane(){
		
			StopAllCoroutines();
		// Parenting to the body places the effect 0.3 above the body's origin. Moving it back to
		// the body's parent keeps it alive when the body is destroyed 0.5 s later.
		DestroyEff.transform.parent = PlaneBody.transform;
		DestroyEff.transform.localPosition = Vector3.zero+new Vector3(0,0.3f,0);
		DestroyEff.transform.parent = PlaneBody.transform.parent;
		DestroyEff.SetActive(true);
		Destroy(PlaneBody,0.5f);
		Destroy(transform.parent.gameObject,2f);
		// Clears the boss flags with BossEnd false, unlike BossDestroy, and skips the shake, the
		// sound, the EndBoss call and the boss count.
		CellSceneMgr.BossEnd = false;
		CellSceneMgr.BossStart = false;
		CellSceneMgr.BossTrans = 0;
		BossHpUI.Instance.HideBossHp();
	}
	
	public void BossDestroy(){
		if(PlaneBody == null)
		{
			return;
		}
		DestroyEff.transform.parent = PlaneBody.transform;
		DestroyEff.transform.localPosition = Vector3.zero+new Vector3(0,0.3f,0);
		DestroyEff.transform.parent = PlaneBody.transform.parent;
		DestroyEff.SetActive(true);
		CameraShake.Instance.StartShake(2f);
		SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect,0);
		Destroy(PlaneBody,0.5f);
		Destroy(transform.parent.gameObject,2f);
		
	CellSceneMgr.BossEnd = true;
		CellSceneMgr.BossStart = false;
		CellSceneMgr.BossTrans = 0;
		
		// Normal mode ends the boss through ChangleBossMgr with false, and every other mode
		// through BossMgr with true.
		if(MainMenu.Instance._CurrentModel == GameMode.Normal)
		{
			ChangleBossMgr.Instance.EndBoss(false);
		}else
		{
			BossMgr.Instance.EndBoss(true);
		}
		PlayerDataMgr.SingleBoss++;
		BossHpUI.Instance.HideBossHp();
		if(MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
		{
			if(GameManger.Instance.NeedDeletDelayObjQue.Count >=1)
				return ;
			GameObject tempNormalObj = Instantiate(BossMgr.Instance.BossGiveHObj) as GameObject;
			tempNormalObj.transform.position = PlayerManager.Instance.transform.position+PlayerManager.Instance.transform.forward*250;
			tempNormalObj.transform.parent = GameManger.Instance.transform;
			GameManger.Instance.NeedDeletDelayObjQue.Enqueue(tempNormalObj);
			GameManger.Instance.StartDelayDeletRoadObj();
			tempNormalObj.transform.localScale = Vector3.one*15f;
		}
		
	}
	
	IEnumerator AttackAnim(){
		Instance.PlaneBody.SetActive(true);

		while(GameManger._CurrentGameState != GameState.GameRunning)
		{
			yield return 1;
		}
		animation.Play("FlyForward");
		animation["FlyForward"].speed = .2f;
		// At speed 0.2 the clip takes five times its length to play, so this waits for one full
		// pass.
		yield return new WaitForSeconds(animation["FlyForward"].length*5);
		
		// Integer Range excludes its upper bound, so the first attack is Tong or Bomb with equal
		// chance.
		_At =(AttackType)Random.Range(0,2);

		
		// Mini planes always join in Normal mode, and in CG or WJ only from SceneIdCnt 8.
		if(MainMenu.Instance._CurrentModel == GameMode.Normal)
		{
			MiniPlane.StartAttack();
		}else if (MainMenu.Instance._CurrentModel == GameMode.CG)
		{
			if(CellSceneMgr.Instance.SceneIdCnt>=8)
			{
				MiniPlane.StartAttack();
			}
		}else if(MainMenu.Instance._CurrentModel == GameMode.WJ)
		{
			if(CellSceneMgr.Instance.SceneIdCnt>=8)
			{
				MiniPlane.StartAttack();
			}
		}
		
		float CgPlaneAttackDurTime = 6;
		// The interval is 2.5 s for keys ending in -6 or -3 and 6 s otherwise. It is used only in
		// CG mode; other modes wait 2.5 s.
		if(MiniMapSelect.Instance.CurrentKeyCgNum.EndsWith("-6"))
		{CgPlaneAttackDurTime = 2.5f;}else if(MiniMapSelect.Instance.CurrentKeyCgNum.EndsWith("-3"))
		{CgPlaneAttackDurTime =2.5f;}
		
		while(gameObject != null)
		{
			// Holds attacks one frame at a time during revive, while the run AI is enabled, while
			// sideways moves are off, while paused, or while the player is dead.
			if(GameManger._CurrentGameState == GameState.GameRevive ||AIMgr.Instance.UnderRunAI.enabled || !TouchScreen.CanLRMove)
			{
				yield return 1;
			}
			else if(GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie || GameManger._CurrentGameState == GameState.GameRevive ||AIMgr.Instance.UnderRunAI.enabled )
			{
				yield return 1;
			}
			else
			{
				switch(_At)
				{
				case AttackType.Bomb:
					ThrowBomb();
					// After the random first pick, the attack types alternate.
					_At = AttackType.Tong;
					break;
				case AttackType.Tong:
					Fire();
					_At = AttackType.Bomb;
					break;
				}
				if(MainMenu.Instance._CurrentModel == GameMode.CG)
				{
					yield return new WaitForSeconds(CgPlaneAttackDurTime);
				}else
				{
					yield return new WaitForSeconds(2.5f);
				}
			}
		}
		
	}
	
	
	
	private void Opendoor(){
		StartCoroutine("OpenDoorAnim",1);
	}
	
	IEnumerator OpenDoorAnim(int Dir)
	{
		Vector3 Ax = new Vector3(0,1,0);
		float start = 0;
		// Turns the door about world Y at 100°/s for about one second, roughly 100°, for as long
		// as the door exists. Dir picks the direction.
		while(start < 1&& BombDoor)
		{
			start += Time.deltaTime;
			BombDoor.transform.Rotate(Ax*Time.deltaTime*100*Dir,Space.World);
			yield return 1;
		}
		Opened = Dir>0;
		// After Instantiate the object has no parent, so localPosition here is the door's world
		// position.
		GameObject tongObj = Instantiate(tong) as GameObject;
		tongObj.transform.rotation = PlayerManager.Instance.transform.rotation;
		if(BombDoor){tongObj.transform.localPosition = BombDoor.transform.position;}
		animation.Play("Swing");
		animation["Swing"].speed = .1f;
		yield return new WaitForSeconds(1);
		start = 0;
		// Closes the door by turning back at −100°/s for about a second, whatever Dir was.
		while(start < 1 && BombDoor)
		{
			start += Time.deltaTime;
			BombDoor.transform.Rotate(Ax*Time.deltaTime*100*-1,Space.World);
			yield return 1;
		}
	}
	
	private void ClossDoor(){
		StartCoroutine("OpenDoorAnim",-1);
	}
	IEnumerator fire(){
		// Fires the left missile now and the right missile 2 s later. Either shot is skipped if
		// its fire point is missing.
		if(FirePosL)
		{
			GameObject fireObjL = Instantiate(FireObj,FirePosL.transform.position,Quaternion.identity) as GameObject;
			fireObjL.transform.position = FirePosL.transform.position;
			fireObjL.SendMessage("StartFly",PlayerManager.Instance.CurrentPlayerinfo.transform);
		}
		yield return new WaitForSeconds(2);
		if(FirePosR)
		{
			GameObject fireObjR = Instantiate(FireObj,FirePosR.transform.position,Quaternion.identity) as GameObject;
			fireObjR.transform.position = FirePosR.transform.position;
			fireObjR.SendMessage("StartFly",PlayerManager.Instance.CurrentPlayerinfo.transform);
			animation.Play("Swing");
			animation["Swing"].speed = .1f;
		}
	}
	
}
