/*
 * Each frame, shows the GodSHowObj objects and hides the NormalShowObj objects while any of the
 * listed AIMgr behaviours is enabled, and does the reverse when none is.
 */
using UnityEngine;
using System.Collections.Generic;

public class GOdSHow : MonoBehaviour {

	public List<GameObject> GodSHowObj = new List<GameObject> ();
	public List<GameObject> NormalShowObj = new List<GameObject> ();
	
	// Update is called once per frame
	void Update () {
		// One enabled behaviour is enough; a behaviour left out of this chain never triggers the
		// swap.
		if (AIMgr.Instance.FastFowardAI.enabled
		    || AIMgr.Instance.FastRollAI.enabled || AIMgr.Instance.DeathRunAI.enabled
		    || AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.FastRun.enabled 
		    || AIMgr.Instance.PoliceEnergeAI.enabled || AIMgr.Instance.AXMEnergeAI.enabled
		    || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled || AIMgr.Instance.GuiEnergeAI.enabled || AIMgr.Instance.Rainbow.enabled ||AIMgr.Instance.UnderRunAI.enabled || AIMgr.Instance.MultiBodyAI.enabled || AIMgr.Instance.FeibiaoAI.enabled)
		{
			// The activeSelf checks skip redundant SetActive calls, since this runs every frame.
			for (int i = 0; i < GodSHowObj.Count; i++)
			{
				if (!GodSHowObj[i].activeSelf)
				{
					GodSHowObj[i].SetActive(true);
				}
				
			}
			for (int i = 0; i < NormalShowObj.Count; i++)
			{
				if (NormalShowObj[i].activeSelf)
				{
					NormalShowObj[i].SetActive(false);
				}
				
			}
		}
		else
		{
			for (int i = 0; i < GodSHowObj.Count; i++)
			{
				GodSHowObj[i].SetActive(false);
			}
			for (int i = 0; i < NormalShowObj.Count; i++)
			{
				if (!NormalShowObj[i].activeSelf)
				{
					NormalShowObj[i].SetActive(true);
				}
				
			}
		}
	}
}
