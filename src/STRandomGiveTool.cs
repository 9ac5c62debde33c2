/*
 * Shows a temporary row of item icons. ShowGift clones one prefab from ToolsGamobjlist for each
 * index in the given list, lays the clones out in the grid, and schedules HideReward three seconds
 * later. HideReward destroys the clones and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class STRandomGiveTool : MonoBehaviour {
    public List<GameObject> ToolsGamobjlist = new List<GameObject>();

    public GameObject RootObj;

    public static STRandomGiveTool Instance;

    public UIGrid Grid;
    void Awake()
    {
        Instance = this;
    }
	void OnEnable () {
	}

    /// <summary>
    /// Each entry in IDList is an index into ToolsGamobjlist, and repeated entries produce repeated
    /// icons. An empty list still shows the panel and hides it after three seconds.
    /// </summary>
    public void ShowGift(List<int> IDList)
    {
        RootObj.SetActive(true);
        // The grid stays disabled while children are added and is then repositioned once, after
        // all clones are parented to it.
        Grid.enabled = false;
        for (int i = 0; i < IDList.Count ; i++)
        {
            GameObject obj = ToolsGamobjlist[IDList[i]];
            GameObject tempObj = (GameObject)GameObject.Instantiate(obj);
            
            tempObj.transform.parent = Grid.transform;
            // The negative X scale mirrors each clone horizontally.
            tempObj.transform.localScale = new Vector3(-1, 1, 1);
            tempObj.SetActive(true);
        }
        Grid.enabled = true;
        Grid.Reposition();
        Invoke("HideReward", 3);      
    }

    void HideReward()
    {
        // Destroys every child of the grid, not only the clones made by the last ShowGift call.
        List<Transform> translist =  Grid.GetChildList();
        if (translist != null && translist.Count > 0)
        {
            for (int i = 0; i < translist.Count; i++)
            {
                GameObject.Destroy(translist[i].gameObject);
            }
        }
        RootObj.SetActive(false);
    }
}
