// Stand-in for NGUI's UIScrollBar: a slider that tells a scroll view where its content is.
using UnityEngine;

[AddComponentMenu("NGUI/UIScrollBar")]
public class UIScrollBar : UISlider
{
}
