// Stand-in for NGUI's UIButton: a clickable sprite; OnClick runs its onClick delegates while enabled, and its state picks the sprite shown.
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/UIButton")]
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	/// <summary>
	/// Never shown here, as this stub has no press state; NGUI shows it while pressed.
	/// </summary>
	public string pressedSprite = "";
	public string disabledSprite = "";
	string mNormalSprite;

	// The sprite on the button's own object, its look before any change is the normal sprite.
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null) { UISprite s = GetComponent<UISprite>(); mNormalSprite = s != null ? s.spriteName : ""; }
			return mNormalSprite;
		}
		set { mNormalSprite = value; if (isEnabled) SetSprite(value); }
	}

	// A button takes clicks while it is enabled and its collider (if any) is on.
	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
		set
		{
			if (isEnabled == value) return;
			string normal = normalSprite;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value; else enabled = value;
			SetSprite(value ? normal : disabledSprite);
		}
	}

	void SetSprite(string sp)
	{
		UISprite s = GetComponent<UISprite>();
		if (s != null && !string.IsNullOrEmpty(sp)) s.spriteName = sp;
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
