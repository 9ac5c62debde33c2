// Stand-in for NGUI's UITweener: runs a 0..1 factor over the engine loop (scaled or real time) and samples it onto its target.
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/UITweener")]
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime, mLastTime, mFactor;
	float mDuration, mAmountPerDelta = 1000f;

	float Now { get { return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time; } }
	float amountPerDelta
	{
		get
		{
			if (mDuration != duration) { mDuration = duration; mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta); }
			return mAmountPerDelta;
		}
	}

	void OnEnable() { mLastTime = Now; }

	void Update()
	{
		float now = Now, delta = now - mLastTime;
		mLastTime = now;
		if (!mStarted) { mStarted = true; mStartTime = now + delay; }
		if (now < mStartTime) return;
		// Only the part of the frame after the delay counts here, where NGUI adds the whole
		// frame's time once the delay has passed.
		mFactor += amountPerDelta * Mathf.Min(delta, now - mStartTime);

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finish();
		}
		else Sample(mFactor, false);
	}

	// Runs onFinished; delegates added meanwhile stay, and the earlier ones stay unless one-shot.
	void Finish()
	{
		List<EventDelegate> ran = onFinished;
		onFinished = new List<EventDelegate>();
		EventDelegate.Execute(ran);
		foreach (EventDelegate del in ran)
			if (!onFinished.Contains(del)) onFinished.Add(del);
	}

	public void AddOnFinished(EventDelegate del)
	{
		if (!onFinished.Contains(del)) onFinished.Add(del);
	}

	/// <summary>
	/// The factor reaches OnUpdate unchanged here, where NGUI first passes it through the tween's
	/// animation curve and easing method.
	/// </summary>
	public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta) * (forward ? 1f : -1f);
		enabled = true;
		mLastTime = Now;
		Update();
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = NGUITools.AddMissingComponent<T>(go);
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}
