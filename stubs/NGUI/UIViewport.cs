// Stand-in for NGUI's UIViewport: points a camera at a region of the UI; kept as its source camera.
using UnityEngine;

[AddComponentMenu("NGUI/UIViewport")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera { get; set; }
}
