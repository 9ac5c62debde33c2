/*
 * Runs the in-game pause panel. Continue hides the panel and runs a countdown: 3, 2, 1, then
 * "Go!", each with a sound and a scale pop. After the countdown it restores time scale, game state
 * and the UI camera. Back leaves the run instead: it restores audio and tutorial state, calls
 * GameOver.Again, shows the menu objects and hides the in-run counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocalPauseCtr : MonoBehaviour
{
	[SerializeField]
	private Transform _Root;

	public static LocalPauseCtr Instance;

	private void Awake()
	{
		Instance = this;
	}

	public void Continue()
	{
		_Root.gameObject.SetActive(false);
		// Stopping by name before starting keeps at most one countdown running when Continue is
		// pressed twice.
		StopCoroutine("delayContinue");
		StartCoroutine("delayContinue", 4);
	}

	public void Back()
	{
		if (SPPrefs.GetInt("MusicOn", 1) == 1)
		{
			BossMgr.Instance.MainAudioListener.enabled = true;
		}
		_Root.gameObject.SetActive(false);
		// This flag is set before GameOver.Instance.Again runs, so Again can tell a return from
		// pause apart from a normal game over.
		GameOver.IsBack = true;
		if (SPPrefs.GetInt("AfterTutorial", 0) == 1)
		{
			TutorialMgr.Instance.PauseBack();
		}
		GameOver.Instance.Again();
		MainMenu.Instance.CGandTiaozhanBtnObj.SetActive(true);
		MainMenu.Instance.ZombieShowObj.SetActive(true);
		// Time scale is restored here because Back does not go through the countdown that would
		// otherwise reset it.
		Time.timeScale = 1f;
		TimeCnt.Instance.HideTimeCnt();
		BearCnt.Instance.HideBearcnt();
	}

	public void ShowPauseUI()
	{
		_Root.gameObject.SetActive(true);
	}

	/// <summary>
	/// The countdown reads Time.realtimeSinceStartup, which Time.timeScale does not affect, so it
	/// keeps counting while the game is frozen. The loop ends after 4 seconds, or sooner if
	/// UIRT.Instance.IsPauseUI becomes true again.
	/// </summary>
	private IEnumerator delayContinue(float delayTime)
	{
		if (TutorialMgr.Instance.IsTutorial && TutorialMgr.Instance._CurrentState != TutorialMgr.TutorialState.userPet)
		{
			if (TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.UsePowerUp)
			{
				PowerUIMove.Instance.HideTutorialPower();
			}
		}
		if (SPPrefs.GetInt("MusicOn", 1) == 1)
		{
			BossMgr.Instance.MainAudioListener.enabled = true;
		}
		// UIRT may not exist; the bool cast on a Unity object is false for both null and destroyed
		// objects.
		if ((bool)UIRT.Instance)
		{
			UIRT.Instance.IsPauseUI = false;
		}
		// The UI camera is switched off during the countdown and switched back on once it ends.
		TweenCam.Instance._uicam.enabled = false;
		UIMgr.Instance.TimeCntLabel.gameObject.SetActive(true);
		bool isShowOne = false;
		bool isShowTwo = false;
		bool isShowThree = false;
		bool IsShowGo = false;
		float startTime = Time.realtimeSinceStartup;
		TweenScale Ts = UIMgr.Instance.TimeCntLabel.gameObject.GetComponent<TweenScale>();
		int LastNum = 0;
		do
		{
			// Flore counts down one step per elapsed second. At 0.4 s it is 3 - 0 = 3, at 1.7 s it
			// is 3 - 1 = 2, and at 3.2 s it is 0.
			int Flore = 3 - Mathf.FloorToInt(Time.realtimeSinceStartup - startTime);
			// Each of the four windows fires at most once because of its flag, so the label and
			// sound change only on the first frame inside each one-second window.
			if (Time.realtimeSinceStartup > startTime && Time.realtimeSinceStartup < startTime + 1f && !isShowThree)
			{
				isShowThree = true;
				UIMgr.Instance.TimeCntLabel.text = "3";
				SoundManager.Instance.PlayOneShot(EffectMusicType.TimeDi);
			}
			else if (Time.realtimeSinceStartup > startTime + 1f && Time.realtimeSinceStartup < startTime + 2f && !isShowTwo)
			{
				isShowTwo = true;
				UIMgr.Instance.TimeCntLabel.text = "2";
				SoundManager.Instance.PlayOneShot(EffectMusicType.TimeDi);
			}
			else if (Time.realtimeSinceStartup > startTime + 2f && Time.realtimeSinceStartup < startTime + 3f && !isShowOne)
			{
				isShowOne = true;
				UIMgr.Instance.TimeCntLabel.text = "1";
				SoundManager.Instance.PlayOneShot(EffectMusicType.TimeDi);
			}
			else if (Time.realtimeSinceStartup > startTime + 3f && Time.realtimeSinceStartup < startTime + 4f && !IsShowGo)
			{
				UIMgr.Instance.TimeCntLabel.text = "Go!";
				SoundManager.Instance.PlayOneShot(EffectMusicType.TimeGo);
				IsShowGo = true;
			}
			// LastNum starts at 0, not 3, so the first frame also restarts the scale tween. After
			// that the tween restarts once per second, as Flore changes.
			if (LastNum != Flore)
			{
				LastNum = Flore;
				Ts.ResetToBeginning();
				Ts.PlayForward();
			}
			yield return null;
		}
		while (Time.realtimeSinceStartup < startTime + 4f && !UIRT.Instance.IsPauseUI);
		Debug.LogError("Go--------------11111-------------------");
		Debug.LogError("Go-----------2222----------------------");
		UIMgr.Instance.TimeCntLabel.gameObject.SetActive(false);
		Time.timeScale = 1f;
		GameManger._CurrentGameState = GameState.GameRunning;
		TweenCam.Instance._uicam.enabled = true;
		// In the userPet and UsePowerUp tutorial steps, the player is given forward speed 70 again
		// after the countdown.
		if (TutorialMgr.Instance.IsTutorial)
		{
			if (TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.userPet)
			{
				PlayerCtr.Instance.ForwardSpeed = 70f;
			}
			else if (TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.UsePowerUp)
			{
				PlayerCtr.Instance.ForwardSpeed = 70f;
				PowerUIMove.Instance.HideTutorialPower();
			}
		}
	}
}
