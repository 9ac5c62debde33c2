/*
 * Shows a value as a row of GridNum cells, with the last cell partly filled, and prints the raw
 * value in ShowLabel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gridctr : MonoBehaviour 
{
	public UILabel ShowLabel;
	public List<UISprite> GridSprite = new List<UISprite>();

	public int GridNum = 5;//grid count is 5


	void OnEnable()
	{
	}

	//Hide All Gird
	public void HideGrid()
	{
		for(int i=0;i <GridSprite.Count;i++)
		{
			GridSprite[i].gameObject.SetActive(false);
			GridSprite[i].fillAmount = 1;
		}
	}

	public  void ShowGrid(float baseNum,float GridValue)
	{
		HideGrid();
		// Each cell stands for baseNum/GridNum; e.g. baseNum 100 and GridValue 50 give Unit 20 and
		// _V 2.5, so cells 0 and 1 show full and cell 2 half filled.
		float Unit = baseNum/GridNum;

		float _V = GridValue/Unit;
		int Floor = (int)_V;

		float V = _V-Floor;

		Debug.LogError("Floor =" +Floor+"||V="+V+"||Unit ="+Unit+"||_V ="+_V);
		if(Floor >0)
		{
			for(int i=0;i <Floor;i++)
			{
				GridSprite[i].gameObject.SetActive(true);
			}
		}

		if(Floor < GridSprite.Count)
		{
			GridSprite[Floor].gameObject.SetActive(true);
			GridSprite[Floor].fillAmount = _V-Floor;
		}

		ShowLabel.text = GridValue.ToString();
	}
}
