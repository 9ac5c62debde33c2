/*
 * Each time it is enabled, sets every listed label to "购买" when
 * PlayerDataMgr.Instance.IsNormalUIStyle is true and to "确定" otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStyle : MonoBehaviour {

   

    [SerializeField]
    private List<UILabel> styleList = new List<UILabel>();
    void OnEnable()
    {
        for(int i=0;i< styleList.Count;i++)
        {
            if (PlayerDataMgr.Instance.IsNormalUIStyle)
            {
                styleList[i].text = "购买";
            }
            else
            {
                styleList[i].text = "确定";
            }
        }   

    }
}
