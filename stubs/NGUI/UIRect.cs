// Stand-in for NGUI's UIRect: the common base of widgets and panels, carrying an alpha.
using UnityEngine;

[AddComponentMenu("NGUI/UIRect")]
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}
