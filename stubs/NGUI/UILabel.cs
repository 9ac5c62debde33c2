// Stand-in for NGUI's UILabel: a text widget; its text and styling are plain data.
using UnityEngine;

[AddComponentMenu("NGUI/UILabel")]
public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] string mText = "";
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public int spacingX;
	public bool autoResizeBoxCollider;

	public string text { get { return mText; } set { mText = value ?? ""; } }
}
