/*
 * Shows a short text notification in one of three sized boxes. The box's alpha tween restarts, and
 * the box hides itself 2 seconds later. Each call replaces the previous notification.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NtfMgr : MonoBehaviour
{
	public static NtfMgr Instance;

	public TweenAlpha twMax;

	public TweenAlpha twMid;

	public TweenAlpha twMin;

	public GameObject RootObj;

	private void Awake()
	{
		Instance = this;
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// PosId 1 centres the panel; any other value places it 120 units higher. A size outside max,
	/// mid and min falls back to the mid box.
	/// </summary>
	public void ShowNtf(string text, NtfSize Size, int PosId = 1, NtfLabelColorType type = NtfLabelColorType.Yellow)
	{
		if (PosId == 1)
		{
			RootObj.transform.localPosition = new Vector3(0f, 0f, -200f);
		}
		else
		{
			RootObj.transform.localPosition = new Vector3(0f, 120f, -200f);
		}
		// All three boxes are hidden first, so only the chosen one stays visible, even if the
		// previous call used another size.
		twMax.gameObject.SetActive(false);
		twMid.gameObject.SetActive(false);
		twMin.gameObject.SetActive(false);
		TweenAlpha tweenAlpha = null;
		switch (Size)
		{
		case NtfSize.max:
			tweenAlpha = twMax;
			break;
		case NtfSize.mid:
			tweenAlpha = twMid;
			break;
		case NtfSize.min:
			tweenAlpha = twMin;
			break;
		default:
			tweenAlpha = twMid;
			break;
		}
		tweenAlpha.gameObject.SetActive(true);
		UILabel componentInChildren = tweenAlpha.GetComponentInChildren<UILabel>();
		// A colour type other than these three keeps whatever effect and colour the label already
		// had.
		switch (type)
		{
		case NtfLabelColorType.Yellow:
			componentInChildren.effectStyle = UILabel.Effect.Shadow;
			componentInChildren.effectColor = new Color32(73, 33, 33, byte.MaxValue);
			componentInChildren.color = new Color32(byte.MaxValue, 112, 0, byte.MaxValue);
			break;
		case NtfLabelColorType.White:
			componentInChildren.effectStyle = UILabel.Effect.Shadow;
			componentInChildren.effectColor = new Color32(73, 33, 33, byte.MaxValue);
			componentInChildren.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 23);
			break;
		case NtfLabelColorType.OutLine:
			componentInChildren.effectStyle = UILabel.Effect.Outline;
			componentInChildren.effectColor = new Color32(64, 0, 0, byte.MaxValue);
			componentInChildren.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			break;
		}
		componentInChildren.text = text;
		// Stopping all coroutines cancels an earlier ShowAnim. Without it, that older coroutine's
		// 2-second timer could hide the new notification early.
		StopAllCoroutines();
		StartCoroutine("ShowAnim", tweenAlpha);
	}

	private IEnumerator ShowAnim(TweenAlpha Ta)
	{
		Ta.gameObject.SetActive(true);
		Ta.ResetToBeginning();
		Ta.PlayForward();
		// WaitForSeconds counts scaled time, so the box stays up longer while Time.timeScale is
		// below 1.
		yield return new WaitForSeconds(2f);
		Ta.gameObject.SetActive(false);
	}
}
