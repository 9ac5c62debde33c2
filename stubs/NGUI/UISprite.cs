// Stand-in for NGUI's UISprite: an atlas sprite widget, kept as its sprite name and fill amount.
using UnityEngine;

[AddComponentMenu("NGUI/UISprite")]
public class UISprite : UIWidget
{
	public string spriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
