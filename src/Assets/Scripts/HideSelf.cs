/*
 * Deactivates its own GameObject delayTime seconds after StartHideThread is called, and restarts
 * the countdown on each call.
 */
using UnityEngine;
using System.Collections;

public class HideSelf : MonoBehaviour {

	public float delayTime;


	void Start () {
	
	}

	public void StartHideThread()
	{
		StopCoroutine("HideItSelf");
		StartCoroutine("HideItSelf");
	}

	IEnumerator HideItSelf()
	{
		yield return new WaitForSeconds(delayTime);
		gameObject.SetActive(false);
	}


}
