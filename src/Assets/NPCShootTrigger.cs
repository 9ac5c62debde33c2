/*
 * When the player enters, the NPC plays Shoot and fires a copy of the bullet template from
 * ShootPos, then queues TurnRound and Run.
 */
using UnityEngine;

public class NPCShootTrigger : MonoBehaviour {
	[SerializeField] private Animation Anim;
	[SerializeField] private Transform bullut;
	[SerializeField] private Transform ShootPos;
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer== GameLayer.PlayerLayer){
			// No shot while DeathRunAI is on and HP has reached zero.
			if(AIMgr.Instance.DeathRunAI.enabled && PlayerHPMgr.Instance.HpSlider.value <=0){
				return;
			}
			Anim.CrossFadeQueued("Shoot",0.2f,QueueMode.PlayNow,PlayMode.StopSameLayer);
			GameObject temp=Object.Instantiate(bullut.gameObject) as GameObject;
			temp.transform.position=ShootPos.position;
			temp.gameObject.SetActive(true);
			// The bullet travels at 100 units per second along negative world z.
			temp.rigidbody.velocity=new Vector3(0,0,-100);
			Anim.CrossFadeQueued("TurnRound",0.1f,QueueMode.CompleteOthers,PlayMode.StopSameLayer);
			Anim.CrossFadeQueued("Run",0.1f,QueueMode.CompleteOthers,PlayMode.StopSameLayer);
		}
	}
}
