using UnityEngine;
using System.Collections.Generic;

public class RankContentMgr : MonoBehaviour {
	[SerializeField]private GameObject worldRankObj;
	
	private UIGrid grid;
	private UISprite sprite;

	public static RankContentMgr Instance = null;
	
	private static int initRankValue = 0;
	private static int initTitleValue = 0;
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		grid = worldRankObj.GetComponentInChildren<UIGrid>();
		if (grid)
		{
			createRankContent(true, worldRankObj.transform);
		}
	}
	
	public void GetNextOneRank(Transform tran)
	{
		initRankValue = (++initRankValue > 1 ? 0 : 1) % 2;
		createRankContent(initRankValue % 2 == 0 ? true : false, tran);
	}

	public void GetLastOneRank(Transform tran)
	{
		initRankValue = (--initRankValue) < 0 ? 1 : 0;
		createRankContent(initRankValue % 2 == 0 ? true : false, tran);
	}

	public void GetNextOneTitle(Transform tran)
	{
		initTitleValue = (++initTitleValue > 1 ? 0 : 1) % 2;
		createTilteContent(initTitleValue % 2 == 0 ? true : false, tran);
	}

	public void GetLastOneTitle(Transform tran)
	{
		initTitleValue = (--initTitleValue) < 0 ? 1 : 0;
		createTilteContent(initTitleValue % 2 == 0 ? true : false, tran);
	}

	private void createRankContent(bool isCreateWorldRank, Transform targetTran)
	{
		grid = targetTran.GetComponentInChildren<UIGrid>();
		if (grid)
		{
			if (isCreateWorldRank)
			{
				List<Transform> childTranList = grid.GetChildList();
				
				if (childTranList != null && childTranList.Capacity > 0)
				{
					foreach (Transform tran in childTranList)
					{
						DestroyImmediate(tran.gameObject);
					}
				}
				for (int i = 0; i < 4; i++)
				{
					
					GameObject go = Instantiate(Resources.Load("LoadPfb/UI/GridItem/RankItem")) as GameObject;
					RankContentItemMgr item = go.GetComponent<RankContentItemMgr>();

					item.SpriteRankIcon.spriteName = (i >= 3 ? i = 3 : i + 1).ToString().Trim();
					item.SpritePortrait.spriteName = "xiaokuang";
					item.LabelName.text = ("LFT" + (i + 1)).Trim();
					item.LabelScore.text = ("5555" + (i + 1)).Trim();
					go.name = i.ToString() + "W";
					
					grid.AddChild(go.transform);
					go.transform.localScale = Vector3.one;
					Vector3 pos = go.transform.localPosition;
					pos.z = 0;
					go.transform.localPosition = pos;
				}
				
			}
			else
			{
				List<Transform> childTranList = grid.GetChildList();
				if (childTranList != null && childTranList.Capacity > 0)
				{
					foreach (Transform tran in childTranList)
					{
						DestroyImmediate(tran.gameObject);
					}
				}
				for (int i = 0; i < 2; i++)
				{
					
					GameObject go = Instantiate(Resources.Load("LoadPfb/UI/GridItem/RankItem")) as GameObject;
					RankContentItemMgr item = go.GetComponent<RankContentItemMgr>();

					item.SpriteRankIcon.spriteName = (i >= 3 ? i = 3 : i + 1).ToString().Trim();
					item.SpritePortrait.spriteName = "xiaokuang";
					item.LabelName.text = ("LFT" + (i + 1)).Trim();
					item.LabelScore.text = ("5555" + (i + 1)).Trim();
					go.name = i.ToString() + "NW";
					
					grid.AddChild(go.transform);
					go.transform.localScale = Vector3.one;
					Vector3 pos = go.transform.localPosition;
					pos.z = 0;
					go.transform.localPosition = pos;
				}
			}
			
			grid.gameObject.GetComponent<GridFill>().FillGrid();
		}
	}

	private void createTilteContent(bool isWorldTitle, Transform tran)
	{
		sprite = tran.GetComponentInChildren<UISprite>();
		if (sprite)
		{
			if (isWorldTitle)
			{
				sprite.spriteName = "shijiepaihang";
			}
			else
			{
				sprite.spriteName = "haoyoupaihang";
			}
		}
	}
}
