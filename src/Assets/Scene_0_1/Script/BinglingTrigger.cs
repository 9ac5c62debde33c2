/*
 * Turns on the assigned Anim object when a collider on the player or zombie layer enters this
 * object's trigger.
 */
using UnityEngine;

public class BinglingTrigger : MonoBehaviour {
	
	public GameObject Hint;
	public GameObject Anim;

	private bool Lock;
	
    // Use this for initialization
    void OnEnable()
    {
        Lock = false;
    }

    void OnTriggerEnter(Collider other)
    {
		if(other.gameObject.layer == GameLayer.PlayerLayer||other.gameObject.layer == GameLayer.ZombieLayer){
			Anim.SetActive(true);
		}
	}
}
