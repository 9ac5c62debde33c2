/*
 * Once StartAttack runs, spawns a copy of LagoutObj every three seconds at a random point from
 * IronManMgr and only waits frame by frame during pause or player death. StopAttack ends it.
 */
using UnityEngine;
using System.Collections;

public class IronManLagOut : MonoBehaviour {

	public GameObject LagoutObj;
	public Transform tarPos;
	
	public void StartAttack()
	{
		if (this.gameObject.activeSelf)
		{
			StopAllCoroutines();
			StartCoroutine("Attack");
		}
		
	}
	public void StopAttack()
	{
		StopAllCoroutines();
	}
	
	void Lag()
	{
		tarPos = IronManMgr.Instance.RandomGetPos();
		// The copy is placed 300 units along world forward from that point, parented under
		// GameManger, and given the player's world rotation as its local rotation.
		GameObject go = Instantiate(LagoutObj, tarPos.position + Vector3.forward * 300, Quaternion.identity) as GameObject;
		go.transform.parent = GameManger.Instance.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localRotation =  PlayerManager.Instance.transform.rotation;
		go.SetActive(true);

	}

	IEnumerator Attack()
	{
		int StartId = 1;
		while (IronManMgr.Instance != null)
		{
			if (GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie)
			{
				yield return 1;
			}
			else
			{
				Lag();
				yield return new WaitForSeconds(3);
			}
			
			
		}
		
	}


}
