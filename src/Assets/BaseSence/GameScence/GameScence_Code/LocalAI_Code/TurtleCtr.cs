/*
 * Fires repeated attacks while the Gui energy AI stays enabled. Every 1.5 seconds it spawns a
 * TTObj copy at TTPos, parents it to the player manager with its local x set to zero, and tells it
 * which attack to show.
 */
using UnityEngine;
using System.Collections;

public class TurtleCtr : MonoBehaviour {
	
	public GameObject TTObj;
	public Transform  TTPos;
		
	public void StartAttack(){
		// Unity cannot start a coroutine on an inactive object, so the call is skipped then.
		if(this.gameObject.activeSelf){
			StopAllCoroutines();
			StartCoroutine("Fire");
		}
	}
	
	
	public void StopAttack(){
		StopAllCoroutines();
	}
		
	private void CreateTT(int Id){
		GameObject obj = (GameObject)Instantiate(TTObj, TTPos.position, Quaternion.identity);
		obj.transform.localScale = Vector3.one;
		obj.transform.rotation = PlayerManager.Instance.transform.rotation;
		obj.SetActive(true);
		obj.transform.parent = PlayerManager.Instance.transform;
		Vector3 pos = obj.transform.localPosition;
		pos.x = 0;
		obj.transform.localPosition = pos;
		if(Id == 0){
			obj.gameObject.SendMessage("ShowLAttack", SendMessageOptions.DontRequireReceiver);				
		}
		else if(Id == 1){
			obj.gameObject.SendMessage("ShowRAttack", SendMessageOptions.DontRequireReceiver);
		}
		else{
			obj.gameObject.SendMessage("ShowMAttack", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	IEnumerator Fire(){
		int StartId = 1;
		while(AIMgr.Instance.GuiEnergeAI.enabled){
			CreateTT(StartId);
			// Ids cycle 1, 2, 0, so the attacks shown go right, middle, left.
			StartId = (StartId+1)%3;
			yield return new WaitForSeconds(1.5f);
		}
	}
}
