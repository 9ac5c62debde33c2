// Stand-in for NGUI's UIPanel: groups widgets under a depth and an alpha.
using UnityEngine;

[AddComponentMenu("NGUI/UIPanel")]
public class UIPanel : UIRect
{
	public int depth;
	[SerializeField] float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
