/*
 * On enable, spawns FireObj at FirePos, aimed at a point 10 units along the player manager's
 * forward from the current player, and removes it after 2 s.
 */
#define useLineRender
using UnityEngine;
using System.Collections;

public class LaserMger : MonoBehaviour {
	public LineRenderer _render;
	bool harm;
	[SerializeField]
	private GameObject FireObj;
	[SerializeField]
	private Transform FirePos;
	void OnEnable(){
		harm = false;
		GameObject Fire = Instantiate(FireObj,FirePos.position,PlayerManager.Instance.transform.rotation) as GameObject;
		Fire.AddComponent<DestorySelf>().DelayTime = 2;
		Fire.SetActive(true);
		var Target = PlayerManager.Instance.CurrentPlayerinfo.transform.position;
		Vector3 forward= Target+PlayerManager.Instance.transform.forward*10;
		Fire.transform.LookAt(forward);
	}
	
	IEnumerator LaserFire(){
		int startCnt = 0;
		_render.SetPosition(1,new Vector3(0,0,0));
		// Grows the line's far end in 40 steps of 500 on z (0 to 19500) at x 400, one step per
		// frame, then hides this object after 0.4 s.
		while(startCnt < 20000)
		{
			yield return 1;
			
			_render.SetPosition(1,new Vector3(400,0,startCnt));
			
			startCnt+=500;
		}
		yield return new WaitForSeconds(.4f);
		gameObject.SetActive(false);
	}
}
