/*
 * Flies a lobbed missile. StartFly aims at a point ahead of the target, spawns a hint marker there
 * and builds an arc animation clip at runtime. The clip's end event calls Explor, which shows the
 * explosion, hides the missile mesh and puts the rigidbody to sleep. DisAbleFall must be called
 * before StartFly so that the arc starts at height 0 instead of −8.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour {
	
	[SerializeField]
	private Animation mAnim;
	
	[SerializeField]
	private Transform TestTarget;

	
	[SerializeField]
	private GameObject ExplorEff;
	
	[SerializeField]
	private GameObject MissleObj;
	[SerializeField]
	private GameObject HintObj;
	private bool NeedFall = true;
	
	private string AnimName = string.Empty; 
	[HideInInspector]
	public bool IsSmallMissle;
	
	void OnEnable(){
	}
	public void StartFly(Transform Target){
		StopAllCoroutines();
		// Stopping coroutines first means a repeated call restarts the aiming instead of running
		// it twice.
		StartCoroutine("StopFallOff",Target);
	}
	
	public void DisAbleFall()
	{
		NeedFall = false;
	}

	public void SetAnimName(string name)
	{
		AnimName = name;
	}
	
	private void SetAminSurve(float Dis,float Hight = 25){
		
		AnimationCurve curveY = new AnimationCurve();
		int Value = -8;
		if(!NeedFall)
		{
			Value = 0;
		}
		curveY.AddKey(0,Value);
		// Peak height at mid-flight is Hight plus a random 0 to 14. With the 20 passed by
		// StopFallOff, the peak lies between 20 and 34.
		curveY.AddKey(0.5f,Hight+Random.Range(0,15));
		curveY.AddKey(1,-0.6f);
		
		AnimationCurve curveZ = new AnimationCurve();
		curveZ.AddKey(0,0);
		curveZ.AddKey(0.5f,(5*Dis/14));
		curveZ.AddKey(1,Dis);
		
		
		AnimationCurve curveX = new AnimationCurve();
		curveX.AddKey(0,45);
		curveX.AddKey(0.5f,0);
		curveX.AddKey(1,-45);
		
		var CurrentClipName = "Anim";
		string  AttackAnim = "Attack";
		
		AnimationClip newClip = new AnimationClip(); 
		newClip.SetCurve(CurrentClipName,typeof(Transform),"localPosition.y",curveY);
		newClip.SetCurve(CurrentClipName,typeof(Transform),"localPosition.z",curveZ);
		
		AnimationEvent evt1 = new AnimationEvent();
		evt1.functionName = "Explor" ;//调用的函数名
		// The curve keys span 0 to 1 s, so the event fires just as the arc lands.
		evt1.time = 1.0f;
		
		newClip.AddEvent(evt1);
		mAnim.AddClip(newClip,AttackAnim);
		
		float animSpeed =1.15f; 
		// Clip speed scales with player speed above 30: speed 90 gives 1.15 and 180 gives 2.3. At
		// 30 or below it stays 1.15.
		if(PlayerCtr.Instance.ForwardSpeed>30f)
			animSpeed = (PlayerCtr.Instance.ForwardSpeed/90f)*1.15f;
		mAnim[AttackAnim].speed = 1f*animSpeed;
		mAnim.Play(AttackAnim);
		
		SoundManager.Instance.PlayOneShot(EffectMusicType.ShotMissile,0);
	}
	
	void Explor(){
		ExplorEff.transform.parent = GameManger.Instance.transform;
		ExplorEff.transform.localEulerAngles = new Vector3(-90,0,0);
		ExplorEff.SetActive(true);
		SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect,0);
		CameraShake.Instance.StartShake(2f);
		
		MissleObj.SetActive(false);
		gameObject.rigidbody.Sleep();
		Destroy(ExplorEff.gameObject,0.5f);
	}
	
	IEnumerator StopFallOff(Transform Target){
		yield return 1;
		transform.LookAt(Target.position);
		// The impact point is 105 units ahead of the target. Small missiles add up to ±10 on x and
		// z, and in Normal mode with the player stopped the point is only 1 unit ahead.
		Vector3 forward= Target.position+Target.forward*105;
		if(IsSmallMissle)
		{
			forward= Target.position+Target.forward*105+(Vector3.right*Random.Range(-10,10))+(Vector3.forward*Random.Range(-10,10));
		}
		
		if(MainMenu.Instance._CurrentModel == GameMode.Normal&&PlayerCtr.Instance.ForwardSpeed ==0)
		{
			forward= Target.position+Target.forward*1;
		}
		
		transform.LookAt(forward);
		// Adds a random roll of −60° to 120° about z.
		transform.Rotate(new Vector3(0,0,60)*Random.Range(-1f,2f));
		var dis = Vector3.Distance(transform.position,forward);

		MissleObj.animation.Play("rotate");
		
		GameObject L_HintEff = Instantiate(HintObj) as GameObject;
		L_HintEff.transform.position = forward+new Vector3(0,2f,0);
		SetAminSurve(dis,20f);
	}
}
