/*
 * Runs the settings panel and the music and sound toggles. Each toggle's state is read from the
 * MusicOn and SoundOn prefs, which default to 1 (on). The open and close helpers update the "off"
 * icons and call SoundManager. Open and close work like the other tweened panels: exit is blocked
 * while the panel shows, and DisActiveSetting restores it when the reverse tween ends.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
	public static Setting Instance;

	[SerializeField]
	private Transform BackMask;

	public TweenTransform RootTw;

	public GameObject MusicOffObj;

	public GameObject SoundOffObj;

	private EventDelegate Evt = new EventDelegate();

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Syncs icons and audio with the saved prefs; it does not flip them.
	/// </summary>
	public void Init()
	{
		if (SPPrefs.GetInt("MusicOn", 1) == 1)
		{
			openMusic();
		}
		else
		{
			closeMusic();
		}
		if (SPPrefs.GetInt("SoundOn", 1) == 1)
		{
			openEffect();
		}
		else
		{
			closeEffect();
		}
	}

	public void ActiveSetting()
	{
		PlayerDataMgr.Instance.IsAllowExit = false;
		RootTw.gameObject.SetActive(true);
		RootTw.onFinished.Clear();
		RootTw.PlayForward();
		BackMask.gameObject.SetActive(true);
	}

	public void Quit()
	{
		Evt.methodName = "DisActiveSetting";
		Evt.target = this;
		RootTw.onFinished.Clear();
		RootTw.onFinished.Add(Evt);
		RootTw.PlayReverse();
	}

	public void DisActiveSetting()
	{
		RootTw.gameObject.SetActive(false);
		BackMask.gameObject.SetActive(false);
		PlayerDataMgr.Instance.IsAllowExit = true;
	}

	public void MusicButtonControl()
	{
		// The toggles read the prefs rather than a local field, so the saved value decides the
		// direction. The prefs are assumed to be written by SoundManager's turn-on and turn-off
		// calls.
		if (SPPrefs.GetInt("MusicOn", 1) == 1)
		{
			closeMusic();
		}
		else
		{
			openMusic();
		}
	}

	public void EffectButtonControl()
	{
		if (SPPrefs.GetInt("SoundOn", 1) == 1)
		{
			closeEffect();
		}
		else
		{
			openEffect();
		}
	}

	private void openMusic()
	{
		MusicOffObj.SetActive(false);
		SoundManager.Instance.TurnMusicOn();
		// Turning music on also restarts the default background track.
		SoundManager.Instance.PlayBackMusic(BackMusicType.Default);
	}

	private void closeMusic()
	{
		MusicOffObj.SetActive(true);
		SoundManager.Instance.TurnMusicOff();
	}

	private void openEffect()
	{
		SoundOffObj.SetActive(false);
		SoundManager.Instance.TurnSoundOn();
	}

	private void closeEffect()
	{
		SoundOffObj.SetActive(true);
		SoundManager.Instance.TurnSoundOff();
	}
}
