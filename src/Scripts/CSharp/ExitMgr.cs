/*
 * Shows an exit confirmation panel when Escape is pressed and the player data allows exit, pausing
 * play with Time.timeScale = 0 and the GamePause state. Opening plays the panel's TweenScale
 * forward and closing reverses it, and the callback placed in its onFinished decides the outcome.
 * ed runs delayExit, which hides the panel and mask and quits the application, while ed1 runs
 * delaySure, which only hides them. SureMethod also starts a PropBigGift payment and restores the
 * saved state and time scale. Start must have run before any button handler, so both delegates
 * have their target and method name.
 */
using UnityEngine;
using System.Collections;

public class ExitMgr : MonoBehaviour
{

	public static ExitMgr Instance;

	[SerializeField]
	TweenScale ts;

	private EventDelegate ed = new  EventDelegate ();

	private EventDelegate ed1 = new  EventDelegate ();

	[SerializeField]
	GameObject maskObj;

	/// <summary>
	/// Game state captured on open so SureMethod can put it back after the pause.
	/// </summary>
	private GameState stateBeforeExitUI;


	void Awake ()
	{
		
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		ed.target = this;
		ed.methodName = "delayExit";

		ed1.target = this;

		ed1.methodName = "delaySure";
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {

			Debug.LogError ("KKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKK11111111111111");

			 if (PlayerDataMgr.Instance.IsAllowExit) {
				openExitUI ();
			}




		}
	}

	void openExitUI ()
	{
		maskObj.SetActive (true);
		ts.gameObject.SetActive (true);
		ts.duration = 0.2f;
		// Clearing here drops any close callback left from an earlier reverse, so opening never
		// triggers an exit or hide.
		ts.onFinished.Clear ();
		ts.PlayForward ();
		Time.timeScale = 0;
		stateBeforeExitUI = GameManger._CurrentGameState;
		GameManger._CurrentGameState = GameState.GamePause;

	}

	public void ExitMethod ()
	{
		ts.duration = 0.15f;
		ts.onFinished.Clear ();
		ts.onFinished.Add (ed);
		ts.PlayReverse ();

       
	}

	public void SureMethod ()
	{   
		PayMgr.Instance.StartPay (ProductNameType.PropBigGift);
		Time.timeScale = 1;
		GameManger._CurrentGameState = stateBeforeExitUI;
		ts.duration = 0.2f;
		ts.onFinished.Clear ();
		ts.onFinished.Add (ed1);
		ts.PlayReverse ();

	}

	void delayExit ()
	{   
		ts.gameObject.SetActive (false);
		maskObj.SetActive (false);

		Application.Quit ();

		Debug.LogError ("Game Exit！");
	}

    IEnumerator delayExitGame() {

        yield return 1;
        Debug.LogError("退出！");
        Application.Quit();
    }

	void delaySure ()
	{

		ts.gameObject.SetActive (false);
		maskObj.SetActive (false);
	}


	public void CloseThis ()
	{
		 
		Time.timeScale = 1;
       
		ts.duration = 0.2f;

		ts.onFinished.Clear ();
		ts.onFinished.Add (ed1);
		ts.PlayReverse ();
        Debug.LogError("Time.timeScale  ========" + Time.timeScale);

	}
}
