/*
 * Sorts entering trigger colliders by zombie or player layer and acts on neither.
 */
using UnityEngine;

public class LanGanObs : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == GameLayer.ZombieLayer)
		{
		}
		else if (other.gameObject.layer == GameLayer.PlayerLayer)
		{
		}
	}
}
