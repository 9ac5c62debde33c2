/*
 * Controls how a zombie dies. Each death method other than ZombieDieAnim ignores the call once
 * ZombieDead is set, turns off AnimDelay and starts a named coroutine. That coroutine marks the
 * zombie dead, disables its collider and position following, moves or animates it, then destroys
 * it. ZombieDead is the shared lock between these paths, Update and outside callers, and OnEnable
 * clears it. Type records the path for some of them: 1 crash, 2 bone hit, 3 lost follow, 4
 * grenade.
 */
using UnityEngine;
using System.Collections;

public class ZombieDie : MonoBehaviour 
{
	[HideInInspector]
	public bool ZombieDead = false;	//僵尸状态
	public int Type = 0;	//1飞出死亡
	Vector3 bombWorldPos;

	void Update()
	{
		// When the player's HP slider reaches 0, each zombie not yet dead rolls away at speed 7;
		// the flag makes this fire once.
		if (PlayerHPMgr.Instance.mSliderValue <= 0 && !ZombieDead) 
		{
			ZombieLostFallow(7);//玩家死亡后溜溜球僵尸滚动消失
			ZombieDead = true;
		}
	}
	void OnEnable()
	{
		ZombieDead = false;
	}

	/// <summary>
	/// 僵尸陷进去
	/// </summary>
	/// <param name="Target">Target.</param>
	public void SinkZombie(Transform Target)
	{
		if(ZombieDead) return;
		gameObject.GetComponent<AnimDelay>().enabled=false;
		gameObject.GetComponent<AnimDelay>().StopAllCoroutines();
		// StartCoroutine runs SinkAnim up to its first yield at once, so ZombieDead is already
		// true when this returns and later death calls are ignored.
		StartCoroutine("SinkAnim",Target);
	}
	/// <summary>
	/// 僵尸陶醉.
	/// </summary>
	/// <param name="Target">Target.</param>
	public void TaoDie(Transform Target)
	{
		if(ZombieDead) return;
		gameObject.GetComponent<AnimDelay>().enabled=false;
		gameObject.GetComponent<AnimDelay>().StopAllCoroutines();
		StartCoroutine("TaoAnim",Target);
	}


	IEnumerator TaoAnim(Transform Tar)
	{

		//设置人物角色为父节点
		transform.parent = PlayerManager.Instance.transform;
		Vector3 foward=PlayerManager.Instance.transform.forward;
		ZombieDead = true;
		gameObject.collider.enabled=false;
		gameObject.GetComponent<PostionFallow>().enabled=false;

		float startT=0;
		transform.parent = GameManger.Instance.transform;
		while(startT<2)
		{	
			yield return 1;
			startT+=Time.deltaTime;
			// Rises 80 units per second for about 2 seconds, roughly 160 units, then the zombie is
			// destroyed.
			transform.Translate(Vector3.up*Time.deltaTime*80);
	
		}
		if(gameObject)
			Destroy(gameObject);
	}
	IEnumerator SinkAnim(Transform Tar)
	{
	
		//设置人物角色为父节点
		transform.parent = PlayerManager.Instance.transform;
		Vector3 foward=PlayerManager.Instance.transform.forward;
		ZombieDead = true;
		gameObject.collider.enabled=false;
		gameObject.GetComponent<PostionFallow>().enabled=false;
		
		float startT=0;
		transform.parent = GameManger.Instance.transform;
		// Pauses half a second, then sinks at 40 units per second for 2 seconds, about 80 units
		// down.
		yield return new WaitForSeconds(0.5f);
		while(startT<2)
		{	
			yield return 1;
			startT+=Time.deltaTime;
			transform.Translate(Vector3.up*Time.deltaTime*-40);
			
		}
		if(gameObject)
			Destroy(gameObject);
	}

	/// <summary>
	/// 僵尸碰撞死亡.
	/// </summary>
	public void ZombieCrashDie()
	{	
		if(ZombieDead) return;
		gameObject.GetComponent<AnimDelay>().enabled=false;
		gameObject.GetComponent<AnimDelay>().StopAllCoroutines();
		// Stopping any running CrashDie first keeps a single copy of the coroutine.
		StopCoroutine("CrashDie");
		StartCoroutine("CrashDie");
	}

	/// <summary>
	/// 僵尸骨锨铲死.
	/// </summary>
	public void BoneHitDie()
	{
		if(ZombieDead) return;
		gameObject.GetComponent<AnimDelay>().enabled=false;
		SoundManager.Instance.PlayOneShot(EffectMusicType.Crash,0);
		StopCoroutine("ShowYUnEffect");
		gameObject.GetComponent<AnimDelay>().StopAllCoroutines();
		StartCoroutine("ShowYUnEffect",transform);
		// Type is set after the coroutine starts; ShowYUnEffect has already set ZombieDead by
		// then.
		Type = 2;
	}

	/// <summary>
	/// 僵尸丢失跟随默认滚球.
	/// </summary>
	public void ZombieLostFallow(int Speed=7)
	{
		if(ZombieDead) return;
		gameObject.GetComponent<AnimDelay>().enabled=false;
		gameObject.GetComponent<AnimDelay>().StopAllCoroutines();
		StopCoroutine("delayDestoryZombie");
		StartCoroutine("delayDestoryZombie",Speed);
		Type = 3;
	}


	/// <summary>
	/// 手雷炸飞 僵尸死亡
	/// </summary>
	/// <param name="Cnt">Count.</param>
	/// <param name="vec">Vec.</param>
	public void ZonbieBombDie(int Cnt,Vector3 vec)
	{
		if(ZombieDead) return;
		gameObject.GetComponent<AnimDelay>().enabled=false;
		gameObject.GetComponent<AnimDelay>().StopAllCoroutines();
		bombWorldPos=vec;
		StartCoroutine("BomBDie",Cnt);
		Type=4;
	}


	#region 碰撞死亡

	IEnumerator CrashDie()
	{
		GameObject obj=(GameObject)Instantiate(PlayerManager.Instance.PlayerDiePartical.gameObject,transform.position+new Vector3(0,5,0), Quaternion.identity);
		obj.SetActive(true);
		// The particle is parented to the target of the parent's PostionFallow, so this zombie's
		// parent must carry that component; its local x is random within plus or minus 0.5.
		obj.transform.parent=transform.parent.GetComponent<PostionFallow>().target;
		obj.transform.localPosition=new Vector3(Random.Range(-0.5f,0.5f),1.25f,-1);
		obj.transform.localScale=new Vector3(1,1,1);
		GameObject destroyObj = gameObject;
		ZombieDead = true;
		gameObject.collider.enabled=false;
		gameObject.GetComponent<PostionFallow>().enabled=false;
		gameObject.animation.Play("CrashFly",PlayMode.StopSameLayer);
		SoundManager.Instance.PlayOneShot(EffectMusicType.Crash,0);
		gameObject.animation["CrashFly"].speed =1.5f;
		Type = 1;
		float start=0;
		while(start<1.6f)
		{	
			yield return 1;
			start+=Time.deltaTime;
			// Moves back along local -z at 15 units per second for 1.6 seconds, about 24 units,
			// while CrashFly plays at 1.5 speed.
			destroyObj.transform.Translate(new Vector3(0,0,-1)*Time.deltaTime*15);
		}
		Destroy(destroyObj);
		Destroy(obj);
	}

	#endregion

	/// <summary>
	/// 僵尸手雷炸飞.
	/// </summary>
	/// <returns>The die.</returns>
	/// <param name="Cnt">Count.</param>
	IEnumerator BomBDie(int Cnt)
	{
		GameObject obj=(GameObject)Instantiate(PlayerManager.Instance.PlayerDiePartical.gameObject,transform.position+new Vector3(0,5,0), Quaternion.identity);
		obj.SetActive(true);
		obj.transform.parent=transform.parent.GetComponent<PostionFallow>().target;
		obj.transform.localPosition=new Vector3(Random.Range(-0.5f,0.5f),1.25f,-1);
		obj.transform.localScale=new Vector3(1,1,1);


		Transform Shadow=transform.FindChild("Quad");
		if(Shadow)
		{
			Shadow.gameObject.SetActive(false);
		}
		GameObject destroyObj = gameObject;
		ZombieDead = true;
	
		gameObject.collider.enabled=false;
		gameObject.GetComponent<PostionFallow>().enabled=false;
		// Random yaw turn of up to 60 degrees either way.
		transform.Rotate(new Vector3(0,1,0)*Random.Range(-60,60));
		// Picks the clip from Cnt. A Cnt of 1 flies away from the bomb, going right when the
		// zombie's x is greater than bombWorldPos.x. Other odd values fly left and even values fly
		// right, so Cnt 3 gives BombFlyLeft and Cnt 2 gives BombFlyRight. A negative odd Cnt gives
		// -1 here and also flies right.
		int random=Cnt%2;
		if(random==1)
		{
			if(Cnt==1)
			{	
				if(transform.position.x>bombWorldPos.x)
				{
					gameObject.animation.CrossFade("BombFlyRight");
					gameObject.animation["BombFlyRight"].speed=0.75f;
				}
				else
				{
					gameObject.animation.CrossFade("BombFlyLeft");
					gameObject.animation["BombFlyLeft"].speed=0.75f;
				}
			}
			else
			{
				gameObject.animation.CrossFade("BombFlyLeft");
				gameObject.animation["BombFlyLeft"].speed=0.75f;
			}
		}
		else
		{
			gameObject.animation.CrossFade("BombFlyRight");
			gameObject.animation["BombFlyRight"].speed=0.75f;
		}

		// The wait uses the BombFlyRight clip length times 1.2 for either direction.
		yield return new WaitForSeconds(gameObject.animation["BombFlyRight"].length*1.2f);
		Destroy(destroyObj);
		yield return new WaitForSeconds(1);
		Destroy(obj);

	}


	#region 僵尸远离飞走，这里需要区分僵尸类型 是岩浆僵尸还是母僵 因为跑的动作不一样

	IEnumerator delayDestoryZombie(int Speed)
	{
		GameObject obj=(GameObject)Instantiate(PlayerManager.Instance.PlayerDiePartical.gameObject,transform.position+new Vector3(0,5,0), Quaternion.identity);
		obj.SetActive(true);
		obj.transform.parent = transform;
		obj.transform.localPosition=new Vector3(Random.Range(-0.5f,0.5f),1.25f,0);
		obj.transform.localScale=new Vector3(1,1,1);

		//播放慢的跑动动画
		gameObject.animation["Run1"].speed=0.25f;
		gameObject.animation["Run2"].speed=0.25f;
		gameObject.animation.CrossFade("SlowRun");

		//飞走
		GameObject destroyObj = gameObject;
		ZombieDead = true;
		gameObject.collider.enabled=false;
		gameObject.GetComponent<PostionFallow>().enabled=false;
	
		float start=0;
		while(start<1.75f)
		{	
			yield return 1;
			start+=Time.deltaTime;
			// Backs off along local -z at Speed units per second for 1.75 seconds; with the
			// default 7 that is about 12 units.
			destroyObj.transform.Translate(new Vector3(0,0,-1)*Time.deltaTime*Speed);
		}

		Destroy(destroyObj);
		Destroy(obj);
	}
	#endregion

	IEnumerator ShowYUnEffect(Transform ts)
	{
		ZombieDead = true;
		//先把怪物碰撞关闭，避免再次被击中消失
		gameObject.collider.enabled=false;
		//播放慢的跑动动画
		ts.animation["Run1"].speed=0.25f;
		ts.animation["Run2"].speed=0.25f;
		ts.animation.CrossFade("SlowRun");
		ts.GetComponent<AnimDelay>().ShowYunEff();
		PostionFallow Pf=ts.GetComponent<PostionFallow>();
		if(Pf!=null)Pf.enabled=false;
		AnimDelay Ad=ts.GetComponent<AnimDelay>();
		if(Ad!=null)Ad.enabled=false;

		float start=0;
		while(start<1.5f)
		{	
			yield return 1;
			start+=Time.deltaTime;
			// Only moves while ts still exists and is on the zombie layer; after the loop it waits
			// one more second before destroying.
			if(ts!=null)
				if(ts.gameObject.layer==GameLayer.ZombieLayer)
			{
				ts.Translate(new Vector3(0,0,-1)*Time.deltaTime*15);
			}
		}
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}

	#region  僵尸扫射死亡 

	public void ZombieDieAnim()
	{
		// Unlike the other death methods, this neither checks nor sets ZombieDead; it only
		// destroys the object 1.6 seconds later.
		StartCoroutine("PlayAnimDie");

	}

	IEnumerator PlayAnimDie()
	{
		yield return new WaitForSeconds(1.6f);
		Destroy(gameObject);
	}
	#endregion

	/// <summary>
	/// Checks if zombie has die.
	/// </summary>
	/// <returns><c>true</c>, if if zombie has die was checked, <c>false</c> otherwise.</returns>
	public bool CheckIfZombieHasDie()
	{
		return ZombieDead;
	}

	/// <summary>
	/// Forces the set zombie stat To die.
	/// </summary>
	public void ForceSetZombieStatToDie()
	{
		// Marks the zombie dead with no animation, so Update and every guarded death method skip
		// it from now on.
		ZombieDead = true;
	}
	
}
