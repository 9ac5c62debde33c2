// Stand-in for NGUI's TweenRotation: tweens the object's local rotation between two Euler angles.
using UnityEngine;

[AddComponentMenu("NGUI/TweenRotation")]
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}
