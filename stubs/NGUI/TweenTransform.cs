// Stand-in for NGUI's TweenTransform: moves the object from one transform's place, rotation and scale (or its own first ones) to another's.
using UnityEngine;

[AddComponentMenu("NGUI/TweenTransform")]
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;
	bool mCached;
	Vector3 mPos, mScale;
	Quaternion mRot;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		Transform t = transform;
		if (!mCached) { mCached = true; mPos = t.position; mRot = t.rotation; mScale = t.localScale; }
		Vector3 pos = from != null ? from.position : mPos;
		Quaternion rot = from != null ? from.rotation : mRot;
		Vector3 scale = from != null ? from.localScale : mScale;
		t.position = pos * (1f - factor) + to.position * factor;
		t.rotation = Quaternion.Slerp(rot, to.rotation, factor);
		t.localScale = scale * (1f - factor) + to.localScale * factor;
	}
}
