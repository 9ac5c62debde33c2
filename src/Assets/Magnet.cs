/*
 * Pulls human- and police-layer objects that enter its trigger toward the dist transform each
 * frame. It keeps them in MagenetCoinObjList, which InSideMagenet reads and trims when an object
 * reaches the inner trigger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Magnet : MonoBehaviour {
	public Transform dist;
	public List<GameObject> MagenetCoinObjList=new List<GameObject>();
	public LineRenderer electricArc;
	Vector3 zapNoise = Vector3.zero;
	
	public bool EnableMagnet=true;
	public float MagnetSpeed=100f;
	
	/// <summary>
	/// Draws a flickering arc to a point 5 units above the target for up to one second, or until
	/// the target is gone or inactive, and does nothing if an arc is already showing. Writing
	/// sharedMaterial shifts the texture for every renderer that uses that material.
	/// </summary>
	IEnumerator DoElectricArc(Transform Other){
		yield return 1;
		if(!electricArc.enabled){
			electricArc.enabled = true;
			float stopTime = Time.time+1.0f;
			while(Time.time < stopTime&&Other!=null&&Other.gameObject.activeSelf) {
				electricArc.SetPosition(0, electricArc.transform.position + new Vector3(0,0,0));
				electricArc.SetPosition(1, Other.position+new Vector3(0,5,0));
				Vector3 temp=(Vector3)electricArc.sharedMaterial.mainTextureOffset;
				temp.x = UnityEngine.Random.value;
				electricArc.sharedMaterial.mainTextureOffset=temp;
				yield return 1;
			}
			electricArc.enabled = false;
		}
	}
	// Update is called once per frame
	void Update () {
		if (MagenetCoinObjList.Count > 0) {
			if(dist==null){
				// Without a destination nothing can be pulled, so captured objects are dropped.
				MagenetCoinObjList.Clear();
				return;
			}
			for(int i=0;i<MagenetCoinObjList.Count;i++){
				GameObject temp=MagenetCoinObjList[i];
				if(temp && temp.GetComponentInChildren<NPCActionTrigger>()){
					temp.GetComponentInChildren<NPCActionTrigger>().IsAbsorbed=true;
				}
				// A destroyed or deactivated entry is removed and the rest of the list waits for
				// the next frame, which keeps the index loop valid after RemoveAt.
				if(temp==null || !temp.activeSelf){
					MagenetCoinObjList.RemoveAt(i);
					return;
				}
				Vector3 vec=dist.position - temp.transform.position;
				vec.Normalize();
				float vSpeed=1;
				// The step is MagnetSpeed*timeScale*deltaTime*0.5, so the default 100 at timeScale
				// 1 moves about 50 units per second.
				temp.transform.Translate(vec * MagnetSpeed*Time.timeScale * Time.deltaTime*0.5f,Space.World);
				UILT.Instance.UpdateZombie();
			}
		}
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.layer== GameLayer.HumainLayer || other.gameObject.layer== GameLayer.PoliceLayer) {
			MagenetCoinObjList.Add(other.gameObject);
			if(other.animation && other.animation.GetClip("Magnet"))
				other.animation.CrossFade("Magnet");
		}
	}
	void OnTriggerStay(Collider other){
		if (other.gameObject.layer== GameLayer.HumainLayer || other.gameObject.layer== GameLayer.PoliceLayer) {
			// Re-adds an object still inside the trigger if it has dropped off the list.
			if(!MagenetCoinObjList.Contains(other.gameObject))
				MagenetCoinObjList.Add(other.gameObject);
		}
	}
	public bool GetContainCoin(Transform ts){
		return MagenetCoinObjList.Contains(ts.gameObject);
	}
}
