/*
 * Shows and hides a notification panel. EnableNtfUI shows the background and plays the tween
 * forward. Quit plays it in reverse and hides both from the DisActiveNtf callback.
 */
using UnityEngine;

public class Ntf : MonoBehaviour
{
	public GameObject backGround;

	public TweenTransform mTwS;

	public static Ntf Instance;

	private EventDelegate Evt = new EventDelegate();

	private void Start()
	{
		Instance = this;
	}

	public void EnableNtfUI()
	{
		backGround.SetActive(true);
		mTwS.gameObject.SetActive(true);
		mTwS.onFinished.Clear();
		mTwS.PlayForward();
	}

	public void Quit()
	{
		Evt.methodName = "DisActiveNtf";
		Evt.target = this;
		mTwS.onFinished.Add(Evt);
		mTwS.PlayReverse();
	}

	public void DisActiveNtf()
	{
		mTwS.gameObject.SetActive(false);
		backGround.SetActive(false);
	}
}
