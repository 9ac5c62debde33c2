// Stand-in for NGUI's UITexture: a widget showing one texture, kept as the texture reference.
using UnityEngine;

[AddComponentMenu("NGUI/UITexture")]
public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}
