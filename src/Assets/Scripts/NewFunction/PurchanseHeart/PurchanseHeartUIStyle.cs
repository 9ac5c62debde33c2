/*
 * Each time it is enabled, sets every listed label to one of two fixed promotional texts, chosen
 * by PlayerDataMgr.Instance.IsNormalUIStyle.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchanseHeartUIStyle : MonoBehaviour
{
	[SerializeField]
	private List<UILabel> styleList = new List<UILabel>();

	private void OnEnable()
	{
		for (int i = 0; i < styleList.Count; i++)
		{
			if (PlayerDataMgr.Instance.IsNormalUIStyle)
			{
				styleList[i].text = "嫌礼包太贵？快来试试2元补满爱心！";
			}
			else
			{
				styleList[i].text = "嫌礼包太贵？快来试试快速补满爱心！";
			}
		}
	}
}
