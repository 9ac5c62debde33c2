/*
 * Manages a set of labelMode panels. SetLabelMode hides them all, activates exactly one and stores
 * it. The InitInfo, check and HideAllCheck calls all forward to that stored panel, so SetLabelMode
 * must run first. In CG mode, all panels are hidden when this object is enabled or shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class RTUI : MonoBehaviour
{
	public static RTUI Instance;
	[SerializeField]
	GameObject childObj;
	
	labelMode _currLbMode;

	public List<labelMode> Modelist = new List<labelMode>();
	void Awake ()
	{
		Instance = this;
		
		for(int i = 0; i < Modelist.Count; i++)
		{
			Modelist[i].gameObject.SetActive(false);
		}
	}
	
	void OnEnable ()
	{
		childObj.SetActive(false);
		
		if(MainMenu.Instance._CurrentModel == GameMode.CG)
		{
			for(int i = 0; i < Modelist.Count; i++)
			{
				Modelist[i].gameObject.SetActive(false);
			}
		}
	}
	
	public void SetGameObjectState (bool state)
	{

		childObj.SetActive(state);
		
		if(state)
		{
			if(MainMenu.Instance._CurrentModel == GameMode.CG)
			{
				for(int i = 0; i < Modelist.Count; i++)
				{
					Modelist[i].gameObject.SetActive(false);
				}
			}
		}
	}

	public void SetLabelMode(int Id)
	{
		for(int i = 0; i <  Modelist.Count; i++)
		{
			Modelist[i].gameObject.SetActive(false);
		}

		// Id indexes Modelist directly, so it must be between 0 and Count - 1 or the list access
		// throws.
		_currLbMode = Modelist[Id];

		_currLbMode.gameObject.SetActive(true);

	}
	
	public void InitInfo1(string  str1,int num,string str2)
	{
		_currLbMode.InitInfo1(str1,num,str2);
	}
	
	public void InitInfo2(string  str1,int num,string str2)
	{
		_currLbMode.InitInfo2(str1,num,str2);
	}
	
	
	public void Showcheck(int Id)
	{
		_currLbMode.Showcheck(Id);
	}
	
	
	public void HideCheck(int Id)
	{
		_currLbMode.HideCheck(Id);
	}
	
	public void HideAllCheck()
	{
		_currLbMode.HideAllCheck();
	}
}
