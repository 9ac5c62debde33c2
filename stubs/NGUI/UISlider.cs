// Stand-in for NGUI's UISlider: a progress bar the player can drag.
using UnityEngine;

[AddComponentMenu("NGUI/UISlider")]
public class UISlider : UIProgressBar
{
}
