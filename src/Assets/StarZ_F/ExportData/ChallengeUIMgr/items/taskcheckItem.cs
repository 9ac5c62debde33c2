using UnityEngine;

/// <summary>
/// Shows one task row as a text, a number and a text, and toggles its check mark.
/// </summary>
public class taskcheckItem : MonoBehaviour 
{
	public UILabel Lb1;
	
	public UILabel M_numLb;
	
	
	public UILabel Lb2;
	
	public GameObject CheckObj;

	public void InitInfo(string str1,  int num,string str2)
	{
		Lb1.text = str1;
		M_numLb.text=num.ToString();
		Lb2.text = str2;
	}
	
	
	
	public void Showcheck()
	{
		// Rewinds the scale tween so the mark animates from its start each time it appears.
		CheckObj.GetComponent<TweenScale>().ResetToBeginning();
		CheckObj.SetActive(true);
	}
	
	public void HideCheck()
	{
		CheckObj.SetActive(false);
	}
	
	
}
