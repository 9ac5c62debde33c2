/*
 * Opens the backpack panel and fills each label with "X" and the bought count of the
 * ToolsInshopType whose int value equals the label's index, so the labels have to follow the enum
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店里的背包: 已购买道具的数量
/// </summary>
public class BackpackMgr : MonoBehaviour
{
    public static BackpackMgr Instance;

    [SerializeField]
    private GameObject backpackObj;
    [SerializeField]
    private List<UILabel> propNumLabList = new List<UILabel>();//按 ToolsInshopType 顺序

    void Awake()
    {
        Instance = this;
    }

    public void OpenBackpackUI()
    {
        backpackObj.SetActive(true);
        for (int i = 0; i < propNumLabList.Count; i++)
        {
            propNumLabList[i].text = "X" + PlayerDataMgr.Instance.GetPurchasedPropNum((ToolsInshopType)i);
        }
    }
}
