// Stand-in for NGUI's UIScrollView: a panel whose content is dragged; no content is drawn here.
using UnityEngine;

[AddComponentMenu("NGUI/UIScrollView")]
public class UIScrollView : MonoBehaviour
{
	// NGUI moves the content to match its linked scroll bars; none are linked without scenes, so nothing moves.
	public void UpdatePosition()
	{
	}
}
