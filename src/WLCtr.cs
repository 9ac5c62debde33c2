/*
 * While AIMgr's QingEnergeAI is enabled, spawns a WlObj copy at WlPos every 1.5 seconds. Each copy
 * is parented to the player and centred on the player's local x axis. The copies cycle through
 * right, middle and left attack messages. StartAttack restarts the loop only when this object is
 * active.
 */
using UnityEngine;
using System.Collections;

public class WLCtr : MonoBehaviour
{
	public GameObject WlObj;
	public Transform WlPos;

	public void StartAttack()
	{
        // Logs at error level on every call, even when the object is inactive and nothing starts.
        Debug.LogError("Fire-------------------------------Wl");
		if (gameObject.activeSelf)
		{
			StopAllCoroutines();
			StartCoroutine("Fire");
		}
		
	}
	
	public void StopAttack()
	{
		StopAllCoroutines();
	}
	
	void CreateWl(int Id)
	{
		GameObject obj = Instantiate(WlObj, WlPos.position, Quaternion.identity) as GameObject;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		obj.transform.parent = PlayerManager.Instance.transform;
		
		obj.transform.localRotation = Quaternion.identity;
		Vector3 TarPos = obj.transform.localPosition;
		TarPos.x = 0;
		obj.transform.localPosition = TarPos;

		if (Id == 0)
		{
			obj.gameObject.SendMessage("ShowLAttack",SendMessageOptions.DontRequireReceiver);
		}
		else if (Id == 1)
		{
			obj.gameObject.SendMessage("ShowRAttack",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			obj.gameObject.SendMessage("ShowMAttack",SendMessageOptions.DontRequireReceiver);
		}
	}
	IEnumerator Fire()
	{
		int StartId = 1;
		while (AIMgr.Instance.QingEnergeAI.enabled == true)
		{
			CreateWl(StartId);
			// StartId runs 1, 2, 0, 1, and so on, so the order is ShowRAttack, ShowMAttack,
			// ShowLAttack, repeating.
			StartId = (++StartId) % 3;
			yield return new WaitForSeconds(1.5f);
			
		}
		
	}
}
