// Stand-in for NGUI's UIProgressBar: a 0..1 value, snapped to numberOfSteps when that is above 1.
using UnityEngine;

[AddComponentMenu("NGUI/UIProgressBar")]
public class UIProgressBar : MonoBehaviour
{
	public int numberOfSteps;
	[SerializeField] float mValue = 1f;

	public UIWidget foregroundWidget { get; set; }

	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		// Unlike NGUI, setting this fires no onChange and redraws nothing.
		set { mValue = Mathf.Clamp01(value); }
	}
}
