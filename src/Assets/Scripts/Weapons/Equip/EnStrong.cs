/*
 * Sets PlayerHPMgr.EnergeMutiply to 0.9 on enable, then disables itself.
 */
using UnityEngine;
/// <summary>
/// Ç¿Õß×¢Èë
/// </summary>
public class EnStrong : MonoBehaviour {

	void OnEnable()
	{
		PlayerHPMgr.EnergeMutiply=0.9f;
		this.enabled=false;
	}
}
