/*
 * When the player enters the trigger, plays the first named clip at once and queues each remaining
 * clip to start after the previous ones finish.
 */
using UnityEngine;

public class NPCBoyAnim : MonoBehaviour {
	public Animation NPCAnim;
	public string[] AnimQueueName;
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer== GameLayer.PlayerLayer){
			Debug.LogError("SSSSSSSSSSS");
			NPCAnim.CrossFadeQueued(AnimQueueName[0],0.1f,QueueMode.PlayNow,PlayMode.StopSameLayer);
			for(int i=1;i<AnimQueueName.Length;i++){
				NPCAnim.CrossFadeQueued(AnimQueueName[i],0.1f,QueueMode.CompleteOthers,PlayMode.StopSameLayer);
			}
		}
	}
}
