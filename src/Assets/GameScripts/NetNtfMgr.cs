/*
 * Shows a waiting indicator and short notices under NtfRoot, using two coroutines that are started
 * by name. Wait shows the waiting label after a 1 second delay and keeps it up for 2 more seconds,
 * while WaitShowRet shows a given notice for 2 seconds. Because Wait is started and stopped by its
 * string name, each show or stop call first halts a pending wait.
 */
using UnityEngine;
using System.Collections;

public class NetNtfMgr : MonoBehaviour {

	public static NetNtfMgr  Instance;

	public UILabel mText;

	public UILabel   mNtfText;

	public GameObject NtfRoot;
	void Awake()
	{

		
		Instance = this;
		
	}
	void OnEnable()
	{

	}
	public void ShowWait()
	{
		StopCoroutine("Wait");

		StartCoroutine("Wait");


	}
	
	public void StopWaitwithOutNtf()
	{

		NtfRoot.gameObject.SetActive(false);

		StopCoroutine("Wait");

		mText.gameObject.SetActive(false);

		mNtfText.gameObject.SetActive(false);

	}

	public void StopWaitWithNtf(string NtfStr)
	{	
		StopCoroutine("Wait");
		
		NtfRoot.gameObject.SetActive(true); 


		
		StartCoroutine("WaitShowRet",NtfStr);
		
	}
	public void ShowWaitWithNtf(string NtfStr)
	{


		StopCoroutine("Wait");

		NtfRoot.gameObject.SetActive(true); 
	    
		StartCoroutine("WaitShowRet",NtfStr);

	}
	
	IEnumerator WaitShowRet(string  str) {
		
		
		mText.gameObject.SetActive(false);
		
		mNtfText.gameObject.SetActive(true); 
		
		mNtfText.text = str;
		yield return new WaitForSeconds(2);
		
		NtfRoot.gameObject.SetActive(false); 
		
		
	}
	
	
	IEnumerator Wait() {
		yield return new WaitForSeconds(1);
		
		NtfRoot.gameObject.SetActive(true); 
		
		mText.gameObject.SetActive(true);
		
		mNtfText.gameObject.SetActive(false);
		
		float startTime = Time.realtimeSinceStartup;
		
		
		// Counting real time instead of scaled time keeps the 2 second display running even when
		// Time.timeScale is 0.
		while (Time.realtimeSinceStartup < startTime +  2.0f )
		{
			
			yield return 0;
		}
		
		mText.gameObject.SetActive(false);
		NtfRoot.gameObject.SetActive(false); 
		
	}
}
