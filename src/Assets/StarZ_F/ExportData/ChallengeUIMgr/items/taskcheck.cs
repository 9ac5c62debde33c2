using UnityEngine;

/// <summary>
/// Holds two task rows. InitInfo1 and InitInfo2 fill task1 and task2; Showcheck and HideCheck pick
/// task1 for Id 0 and task2 for any other Id. Enabling hides both check marks.
/// </summary>
public class labelMode : MonoBehaviour {

	public taskcheckItem task1;
	public taskcheckItem task2;
	
	void Start () 
	{
	
	}
	

	void OnEnable()
	{
		HideAllCheck();
	}
	
	
	public void InitInfo1(string str1,  int num,string str2)
	{
		task1.InitInfo(str1, num, str2);
	}
	
	public void InitInfo2(string str1,  int num,string str2)
	{
		task2.InitInfo(str1, num, str2);
	}
	
	
	public void Showcheck(int Id)
	{
		if(Id == 0)
		task1.Showcheck();
		else 
		task2.Showcheck();
	}
	
	public void HideCheck(int Id)
	{
		if(Id == 0)
			task1.HideCheck();
		else 
			task2.HideCheck();
	}
	
	
	public void HideAllCheck()
	{
		task1.HideCheck();
		task2.HideCheck();
	}
}
