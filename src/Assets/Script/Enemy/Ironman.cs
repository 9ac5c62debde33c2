/*
 * Drives a flying enemy whose attack pattern is chosen by _Type. OnEnable plays the fly loops
 * through Attack. FlyTurn shields the enemy and starts the Fire coroutine, which later drops the
 * shield and repeats the chosen attack until the game ends. Attacked counts hits only while the
 * enemy is unshielded, and once HP is spent it reports the death to IronManMgr. Destroyed stops
 * the attacks and runs DieAnim, whose HasDestroyed flag makes later calls return early.
 */
using UnityEngine;
using System.Collections;

public class Ironman : MonoBehaviour{
	
	public Animation IronmanPAnim;
	public Animation IronmanAnim;
	
	public GameObject IronManBody;
	
	public GameObject DieEff;
	//Iornman hurt Effect
	public GameObject hurtEff;
	
		
	public GameObject Laser;
	public GameObject LaserFired;
	
	
	public GameObject MissilePosL;
	public GameObject MissilePosR;
	public GameObject MissileFired;
	public GameObject MissileFired2;
	
	/// <summary>
	/// Attacked decrements HP while it is above zero and reports death on the next hit after that.
	/// So HP 2 takes three unshielded hits: 2→1, 1→0, then death.
	/// </summary>
	public int HP = 2;
	public IronManType _Type;
	
	public GameObject LandDownEff;
	public GameObject FistManDamageTrig;
	public GameObject LanEff;
	
	public GameObject HintEff;
	public GameObject SmallMissleobj;
	
	/// <summary>
	/// Set by DieAnim; once true, Attacked, Destroyed, Attack and FlyTurn all return early.
	/// </summary>
	public bool HasDestroyed; 
	/// <summary>
	/// Set by SetType and FlyTurn and cleared by Fire after its 3.5 s opening delay. While it is
	/// true, Attacked ignores hits.
	/// </summary>
	public bool Protected;
	
	/// <summary>
	/// Resets the state for a new spawn. Protected stays true until Fire runs past its opening
	/// delay.
	/// </summary>
	public void SetType(IronManType type){
		_Type = type;
		HP = 2;
		Protected = true;
		HasDestroyed = false;
	}
	
	void OnEnable(){
		HasDestroyed = false;
		Attack();
	}
	
	public void Attacked(){
		if(HasDestroyed || Protected)
		{
			return;
		}
		if(HP<=0)
		{
			IronManMgr.Instance.IronManDie();
		}else
		{
			if(!hurtEff.activeSelf)
			{
				hurtEff.SetActive(true);
			}
			HP--;
		}
	}
	
	public void Destroyed(){
		
		if(HasDestroyed)
		{
			return;
		}
		
		
		// Stopping coroutines ends the Fire loop, so no new attack starts during the death
		// sequence.
		StopAllCoroutines();
		StartCoroutine("DieAnim");
	}
	
	IEnumerator DieAnim(){

		DieEff.SetActive(true);
		CameraShake.Instance.StartShake(2f);
		SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect,0);
		Destroy(IronManBody,0.7f);
		Destroy(gameObject,2f);
		// Set before the first wait, so repeated Destroyed calls during the 2 s before removal
		// return early.
		HasDestroyed = true;
		yield return new WaitForSeconds(0.5f);
		CameraShake.Instance.StartShake(2f);
		SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect,0);
		yield return new WaitForSeconds(0.5f);
		CameraShake.Instance.StartShake(2f);
		SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect,0);
	}
	
	
	/// <summary>
	/// Started by FlyTurn. It waits 1.5 s, queues Float, waits 2 s more, then drops the shield. It
	/// attacks in a loop until the game is over or stopped, idling one frame at a time while
	/// paused, while the player is dead or reviving, or while the run AI is enabled.
	/// </summary>
	IEnumerator Fire(){
		yield return new WaitForSeconds(1.5f);
		IronmanAnim.CrossFadeQueued("Float",0.3f,QueueMode.CompleteOthers);
		yield return new WaitForSeconds(2f);
		Protected = false;
		
		while(GameManger._CurrentGameState != GameState.GameOver && GameManger._CurrentGameState !=GameState.GameStop && gameObject != null)
		{

			
			if(GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie || GameManger._CurrentGameState == GameState.GameRevive || AIMgr.Instance.UnderRunAI.enabled)
			{
				yield return 1;
			}
			else
			{
				Debug.LogError("GameManger._CurrentGameState =="+GameManger._CurrentGameState);
				
				switch(_Type)
				{
					
				case IronManType.FirstMan :
				{
				
						transform.parent = GameManger.Instance.transform;
						var Target = PlayerManager.Instance.CurrentPlayerinfo.transform;
						// Landing point ahead of the player, scaled by speed: ForwardSpeed 90
						// gives 150 units and 45 gives 75.
						Vector3 forward = Target.position+Target.forward*150*(PlayerCtr.Instance.ForwardSpeed/90);
						
						GameObject L_HintEff = Instantiate(HintEff) as GameObject;
						L_HintEff.transform.position = forward+new Vector3(0,0.5f,0);
						IronmanAnim.CrossFade("LandUP");
						
						IronmanAnim["LandUP"].speed = .5f;
						
						yield return new WaitForSeconds(1);
						if(this.gameObject==null)
						{
							yield return true;
						}
						
						// Moves only x and z to the landing point and keeps the current height
						// plus 2.
						IronmanAnim.transform.position = new Vector3(forward.x, IronmanAnim.transform.position.y+2, forward.z);
						IronmanAnim.CrossFade("LandDown");
						yield return new WaitForSeconds(IronmanAnim["LandDown"].length/2);
						// The damage trigger turns on halfway through LandDown. After 3 s more,
						// the enemy schedules its own removal in 4 s and the coroutine ends, so
						// this type lands only once.
						FistManDamageTrig.SetActive(true);
						LanEff.SetActive(true);
						yield return new WaitForSeconds(3);
						gameObject.AddComponent<DestorySelf>().DelayTime = 4;
						StopAllCoroutines();
						yield break;
					}
					
				case IronManType.LaserMan:
					IronmanAnim.CrossFadeQueued("FireLaser",0.3f,QueueMode.CompleteOthers);
					yield return new WaitForSeconds(0.4f);
					// Aims 2 units above the player and 60 × ForwardSpeed/90 ahead to lead a
					// moving target, e.g. 60 units at speed 90.
					Laser.transform.LookAt(PlayerManager.Instance.CurrentPlayerinfo.transform.position+new Vector3(0,2,0)+PlayerManager.Instance.CurrentPlayerinfo.transform.forward*60*(PlayerCtr.Instance.ForwardSpeed/90));
					GameObject LaserObj = Instantiate(LaserFired,Laser.transform.position,Laser.transform.rotation) as GameObject;
					LaserObj.gameObject.SetActive(true);
					SoundManager.Instance.PlayOneShot(EffectMusicType.ShotLaser,0);
					IronmanAnim.CrossFadeQueued("Float",0.3f,QueueMode.PlayNow);
					break;
					
				case IronManType.MissileMan:
					IronmanAnim.CrossFadeQueued("Missile",0.3f,QueueMode.CompleteOthers);
					yield return new WaitForSeconds(0.8f);
					GameObject fireObjR = Instantiate(MissileFired,MissilePosR.transform.position,Quaternion.identity) as GameObject;
					fireObjR.SendMessage("SetAnimName","1");
					fireObjR.SendMessage("DisAbleFall");
					fireObjR.transform.position = MissilePosR.transform.position;
					fireObjR.transform.localEulerAngles = Vector3.zero;
					fireObjR.SendMessage("StartFly",PlayerManager.Instance.CurrentPlayerinfo.transform);
					
					
					// Yielding a plain value waits one frame, so the left missile spawns on the
					// next frame.
					yield return 100;
					
					GameObject fireObjL = Instantiate(MissileFired2,MissilePosL.transform.position,Quaternion.identity) as GameObject;
					fireObjL.transform.position = MissilePosL.transform.position;
					fireObjR.SendMessage("SetAnimName","2");
					fireObjL.SendMessage("DisAbleFall");
					fireObjL.transform.localEulerAngles = Vector3.zero;
					fireObjL.SendMessage("StartFly",PlayerManager.Instance.CurrentPlayerinfo.transform);
					IronmanAnim.CrossFadeQueued("Float",0.3f,QueueMode.PlayNow);
				
					break;
				
					case IronManType.SanDMan:
					
					IronmanAnim.CrossFadeQueued("FireLaser",0.3f,QueueMode.CompleteOthers);
					yield return new WaitForSeconds(0.4f);
					int I = 0;
					// All three small missiles spawn at the right missile point within the same
					// frame.
					while(I < 3)
					{
						
						GameObject fireObj = Instantiate(SmallMissleobj,MissilePosR.transform.position,Quaternion.identity) as GameObject;
						fireObj.GetComponent<SmallMissle>().StartAnim();
						I++;
					}
					
					IronmanAnim.CrossFadeQueued("Float",0.3f,QueueMode.PlayNow);
					
					break;
				}

				// Pause between attack cycles: 2 s for SanDMan and 1.5 s for the other types.
				if(_Type == IronManType.SanDMan)
				{
					yield return new WaitForSeconds(2);
				}else
				{
					yield return new WaitForSeconds(1.5f);
				}
				
			}
		}
	}
	
	public void ShowSmallMissle(){
		
	}
	
	/// <summary>
	/// Plays the fly loops on both Animation components. It does nothing after death or at zero HP,
	/// and it removes the enemy after 0.1 s if the parent animation is missing.
	/// </summary>
	public void Attack(){
		if(IronmanAnim == null || HP <= 0)
		return ;

		if(HasDestroyed)
		{
			return;
		}
		
		if(IronmanAnim)
		{IronmanAnim.CrossFade("Fly",0.3f);
		}else
		{
			Destroy(gameObject,0.1f);
		}
		
		if(IronmanPAnim)
		{
			IronmanPAnim.CrossFade("IronmanFly");
		}else
		{
			Destroy(gameObject,0.1f);
		}
	}
	
	public void FlyTurn(){
		if(IronmanAnim == null){
		Destroy(gameObject,0.1f);
		return ;}
		
		if(HasDestroyed)
		{
			return;
		}
		
		// Restores HP to 2 only when it is spent, then shields the enemy until Fire lowers the
		// shield.
		if(HP<=0)
		{
			HP = 2;
		}
		Protected = true;
		IronmanAnim.CrossFade("FlyToTurn");
		StartCoroutine("Fire");
	}
}
