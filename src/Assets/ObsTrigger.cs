/*
 * Handles this object hitting an obstacle or a bullet. It spawns a hit effect, hides what it hit,
 * destroys itself and takes HP from the player, 100 for obstacles and 50 for bullets. The damage
 * popup and attack count are then skipped while any of several AIMgr movement or energy modes is
 * on.
 */
using UnityEngine;

public class ObsTrigger : MonoBehaviour {
	public GameObject CollisionPartical;
	private bool HasDamage;
	// Use this for initialization
	void Start () {
		HasDamage = false;
	}
	void OnTriggerEnter(Collider other){
		// No damage once HP is at zero, during revive, or while UnderRunAI is enabled.
		if (PlayerHPMgr.Instance.HpSlider.value <= 0f||GameManger._CurrentGameState==GameState.GameRevive || AIMgr.Instance.UnderRunAI.enabled)   return;
		if (other.gameObject.layer == GameLayer.ObsLayer) {
			GameObject temp=Object.Instantiate(CollisionPartical, transform.position+new Vector3(0,5,0), Quaternion.identity) as GameObject;
			temp.SetActive(true);
			temp.transform.parent=transform.parent;
			other.gameObject.SetActive(false);
			if(transform.parent && transform.parent.childCount>0)
				transform.parent.DetachChildren();
			// Object.Destroy only takes effect at the end of the frame, so the HP loss and
			// counting below still run.
			Object.Destroy(gameObject);
			PlayerHPMgr.Instance.ReduceHp(100);
			if (AIMgr.Instance.FastFowardAI.enabled||AIMgr.Instance.FastRollAI.enabled||AIMgr.Instance.DeathRunAI.enabled
			    || AIMgr.Instance.PoliceEnergeAI.enabled||AIMgr.Instance.AXMEnergeAI.enabled
			    || AIMgr.Instance.STEnergeAI.enabled||AIMgr.Instance.QingEnergeAI.enabled||AIMgr.Instance.GuiEnergeAI.enabled)    return;
			if(AIMgr.Instance.FastWingAI.enabled) return;
			UIMgr.Instance.ShowZombieDamage(transform.position,100f,false);
			
			// HasDamage lets one instance add to AttackedNum.AttackedCnt at most once, even if
			// more contacts arrive before destruction.
			if(!HasDamage){
				AttackedNum.AttackedCnt++;
				HasDamage=true;
			}
		}else if(other.gameObject.layer== GameLayer.BulletLayer){
			Debug.LogError("XXX!1111111");
			GameObject temp=Object.Instantiate(CollisionPartical, transform.position+new Vector3(0,5,0), Quaternion.identity) as GameObject;
			temp.SetActive(true);
			other.gameObject.SetActive(false);
			temp.transform.parent=transform.parent;
			if(transform.parent && transform.parent.childCount>0)
				transform.parent.DetachChildren();
			Object.Destroy(gameObject);
			
			PlayerHPMgr.Instance.ReduceHp(50);
			if (AIMgr.Instance.FastFowardAI.enabled||AIMgr.Instance.FastRollAI.enabled||AIMgr.Instance.DeathRunAI.enabled
			    || AIMgr.Instance.PoliceEnergeAI.enabled||AIMgr.Instance.AXMEnergeAI.enabled
			    || AIMgr.Instance.STEnergeAI.enabled||AIMgr.Instance.QingEnergeAI.enabled||AIMgr.Instance.GuiEnergeAI.enabled)    return;
			if(AIMgr.Instance.FastWingAI.enabled) return;
			UIMgr.Instance.ShowZombieDamage(transform.position,50f,false);
			if(!HasDamage){
				AttackedNum.AttackedCnt++;
				HasDamage=true;
			}
		}
	}
}
