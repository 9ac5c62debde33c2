/*
 * Runs the open and close of the Kefu panel. ActiveKefu blocks exit through PlayerDataMgr, shows
 * the panel and mask, and plays the tween forward. Quit plays the tween in reverse, and when it
 * finishes the tween calls DisActiveKf, which hides both and allows exit again.
 */
using UnityEngine;

public class Kefu : MonoBehaviour
{
	public static Kefu Instance;

	[SerializeField]
	private Transform BackMask;

	public TweenTransform RootTw;

	private EventDelegate Evt = new EventDelegate();

	private void Awake()
	{
		Instance = this;
	}

	public void ActiveKefu()
	{
		PlayerDataMgr.Instance.IsAllowExit = false;
		RootTw.gameObject.SetActive(true);
		RootTw.onFinished.Clear();
		RootTw.PlayForward();
		BackMask.gameObject.SetActive(true);
	}

	public void Quit()
	{
		// The tween calls this delegate by method name, so renaming DisActiveKf breaks the close
		// unless this string changes too.
		Evt.methodName = "DisActiveKf";
		Evt.target = this;
		// Clearing first means only one close callback is ever queued, even if Quit is pressed
		// several times.
		RootTw.onFinished.Clear();
		RootTw.onFinished.Add(Evt);
		RootTw.PlayReverse();
	}

	public void DisActiveKf()
	{
		RootTw.gameObject.SetActive(false);
		BackMask.gameObject.SetActive(false);
		PlayerDataMgr.Instance.IsAllowExit = true;
	}
}
