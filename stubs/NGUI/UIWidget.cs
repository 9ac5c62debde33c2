// Stand-in for NGUI's UIWidget: a drawable element kept as data (color, alpha, depth, size); nothing is drawn.
using UnityEngine;

[AddComponentMenu("NGUI/UIWidget")]
public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { Color c = color; c.a = Mathf.Clamp01(value); color = c; } }

	// Snaps the widget to whole pixels and unit scale.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
	}
}
