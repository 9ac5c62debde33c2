/*
 * Drives a bomb's two visual phases: BombTrace plays the trail with damage off, and
 * BombExplorEffect swaps to the explosion, keeps the damage trigger active for 1.5 seconds, then
 * hides the bomb and the trigger.
 */
using UnityEngine;
using System.Collections;

public class BombExplor : MonoBehaviour {

	public ParticleSystem Explor;
	public ParticleSystem Trace;

	public Transform DamageTrigger;

	void Start () {
		

	}

	public void BombTrace()
	{

		Trace.Play(true);

		DamageTrigger.gameObject.SetActive(false);
	}

	public void BombExplorEffect()
	{

		StartCoroutine("Expor");
	}

		IEnumerator Expor()
		{
		Trace.Stop(true);
			Explor.Play(true);
		
		DamageTrigger.gameObject.SetActive(true);
			yield return new WaitForSeconds (1.5f);
		gameObject.SetActive (false);
		DamageTrigger.gameObject.SetActive(false);
	}


}
