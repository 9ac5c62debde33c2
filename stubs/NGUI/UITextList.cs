// Stand-in for NGUI's UITextList: keeps the last paragraphs added and shows them on its label.
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/UITextList")]
public class UITextList : MonoBehaviour
{
	const int paragraphHistory = 50;
	List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		mParagraphs.Add(text);
		if (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
		UILabel label = GetComponentInChildren<UILabel>();
		if (label != null) label.text = string.Join("\n", mParagraphs);
	}
}
