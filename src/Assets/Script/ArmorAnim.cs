/*
 * Runs a shield's lifetime: enabling it starts a 16-second timer, after which the break effect is
 * switched on and the shield object is destroyed 0.9 seconds later. PostponeDunEffect restarts
 * that timer, and EnableBreak or a player forward speed of exactly zero ends the shield early
 * through the same break-then-destroy sequence.
 */
using UnityEngine;
using System.Collections;

public class ArmorAnim : MonoBehaviour {
	//碎裂特效的粒子系统
	public ParticleSystem mBreakEffect;

	//护身盾的Transform
	public Transform      mArmorBody;

	private void OnEnable()
	{

		//给上者添加协程，经过16s后使一定的护甲碎裂
		StartCoroutine("selfDestory");

		 
	}
	/// <summary>
	/// 观看广告后调用
	/// </summary>
	public void PostponeDunEffect(){
		Debug.Log ("终于进来啦！");
		// Stopping by name first keeps a single timer running, so the 16 seconds count again from
		// this call.
		StopCoroutine ("selfDestory");
		StartCoroutine("selfDestory");
	
	}

	public void EnableBreak()
	{
		//调用碎裂的协程
		StartCoroutine("BreakAnim");
	}

	void Update()
	{
		//当前速度为零时启动碎裂协程
		if (PlayerCtr.Instance.ForwardSpeed == 0) {
			StartCoroutine ("BreakAnim");
		}
	}



	//碎裂协程
	private IEnumerator BreakAnim()
	{
		//停止执行护盾消耗的协程
		StopCoroutine("dunSliderHandle");
		//调用护盾消耗协程
		StartCoroutine("dunSliderHandle",1);

		//激活碎裂特效
		mBreakEffect.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.9f);
		//销毁盾
		Destroy(gameObject);

	}

	/// <summary>
	/// 16s后护盾碎裂特效自动销毁
	/// </summary>
	private IEnumerator selfDestory()
	{
		StopCoroutine("dunSliderHandle");
		//调用护盾消耗协程
		StartCoroutine("dunSliderHandle",15);
		//延时
		yield return new WaitForSeconds (16);

		//激活碎裂特效
		mBreakEffect.gameObject.SetActive(true);
		//延时
		yield return new WaitForSeconds(0.9f);
		//销毁盾
		Destroy (gameObject);
	}

	private IEnumerator dunSliderHandle (float limitTime) {
		float times = 0;
		times += Time.deltaTime;
		yield return 1;
	}
}
