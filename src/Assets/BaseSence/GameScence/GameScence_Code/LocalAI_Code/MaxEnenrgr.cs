/*
 * Each enable raises MaxEnerge by a tenth, then disables itself.
 */
using UnityEngine;

public class MaxEnenrgr : MonoBehaviour {

	void OnEnable(){
		PlayerHPMgr.MaxEnerge += 0.1f*PlayerHPMgr.MaxEnerge;
		PlayerHPMgr.Instance.refreshMaxEnerge();
		this.enabled = false;
	}

}
