/*
 * Highlights the next role and the next pet to unlock in a scroll view. It also shows an upgrade
 * marker for each role whose active state is set. All three displays refresh on Start and on every
 * enable. The role and pet lists are indexed by enum value, so they must follow RoleType and
 * PetAnimalType order.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleUpgradePetScrollViewHint : MonoBehaviour {

	public static RoleUpgradePetScrollViewHint Instance;


	[SerializeField] List<UISprite> roleSpriteList = new List<UISprite>();
	[SerializeField] List<UISprite> upgradeSpriteList = new List<UISprite>();
	[SerializeField] List<UISprite> petSpriteList = new List<UISprite>();

	void Awake(){
		Instance = this;
	}

	void OnEnable(){

		DisplayNeedUnlockRoleSprite ();
		DispalyNeedUnlockPetSprite ();
		DisplayUnlockUpgradeSprite ();
	}

	void Start () {

		DisplayNeedUnlockRoleSprite ();
		DispalyNeedUnlockPetSprite ();
		DisplayUnlockUpgradeSprite ();
	}

	public void DisplayNeedUnlockRoleSprite(){

		RoleType type = PlayerDataMgr.Instance.GetCurrentNeedLockRole ();
		noDisplayAllRoleSprite ();
		if (type != RoleType.Default) {
			roleSpriteList [(int)type].gameObject.SetActive (true);
		}				
	}

	public void DisplayUnlockUpgradeSprite(){
	
		// Walks role values 0 through 4 inclusive, which is five roles, so upgradeSpriteList needs
		// at least five entries in RoleType order. Every marker is set on or off each pass, so no
		// stale marker stays visible.
		for (int i = 0; i <= 4; i++) {
			if(PlayerDataMgr.Instance.GetCurrentRoleActiveState((RoleType)i)){
				upgradeSpriteList[i].gameObject.SetActive(true);
			}else{
				upgradeSpriteList[i].gameObject.SetActive(false);
			}
		}
	}

	public void DispalyNeedUnlockPetSprite(){
		
		PetAnimalType type = PlayerDataMgr.Instance.GetCurrentNeedLockPet ();
		noDisplayAllPetSprite ();
		// A Default pet hides every pet marker, the same way a Default role hides every role
		// marker.
		if (type != PetAnimalType.Default) {
			petSpriteList [(int)type].gameObject.SetActive (true);
		}
	}

	void noDisplayAllRoleSprite(){

		for (int i = 0; i < roleSpriteList.Count; i++) {
			roleSpriteList[i].gameObject.SetActive(false);
		}
	}

	void noDisplayAllPetSprite(){

		for (int i = 0; i < petSpriteList.Count; i++) {
			petSpriteList[i].gameObject.SetActive(false);
		}
	}
}
