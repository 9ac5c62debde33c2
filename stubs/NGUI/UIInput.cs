// Stand-in for NGUI's UIInput: a text field; its value is what was typed, shown on its label.
using UnityEngine;

[AddComponentMenu("NGUI/UIInput")]
public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = mValue;
		}
	}
}
