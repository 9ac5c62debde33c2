/*
 * Marks which role and which pet are next to unlock in a scroll view, and shows a pending pet
 * count badge. Each marker method first hides every sprite in its list, then activates the one
 * indexed by the enum value. At most one role marker and one pet marker are visible, and a Default
 * value leaves all of them hidden. All three displays refresh on Start and on each enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class RolePetScrollViewHint : MonoBehaviour {

	public static RolePetScrollViewHint Instance;


	[SerializeField] UISprite spritePet;

	[SerializeField] List<UISprite> roleSpriteList = new List<UISprite> ();
	[SerializeField] List<UISprite> petSpriteList = new List<UISprite> ();

	void Awake(){
		Instance = this;
	}

	void OnEnable(){
		DisplayNeedUnlockRoleSprite ();
		DispalyNeedUnlockPetSprite ();
		DisplayNeedUnlockPetCount ();
	}

	void Start () {

		DisplayNeedUnlockRoleSprite ();
		DispalyNeedUnlockPetSprite ();
		DisplayNeedUnlockPetCount ();
	}

	public void DisplayNeedUnlockRoleSprite(){
		
		RoleType type = PlayerDataMgr.Instance.GetCurrentNeedLockRole ();
		noDisplayAllRoleSprite ();
		if (type != RoleType.Default) {
			// The cast relies on RoleType values matching list positions. An index at or past the
			// list count throws.
			roleSpriteList [(int)type].gameObject.SetActive (true);
		}				
	}

	public void DispalyNeedUnlockPetSprite(){

		PetAnimalType type = PlayerDataMgr.Instance.GetCurrentNeedLockPet ();
		noDisplayAllPetSprite ();
		if (type != PetAnimalType.Default) {
			// Uses the same index rule as the roles: petSpriteList must follow PetAnimalType
			// order.
			petSpriteList [(int)type].gameObject.SetActive (true);
		}
	}

	public void DisplayNeedUnlockPetCount(){

		int pet_Count = PlayerDataMgr.Instance.GetNeedLockPetCount ();
		// A positive count shows the badge named after the number, for example "4". Zero or below
		// hides it.
		if (pet_Count > 0) {
			spritePet.gameObject.SetActive(true);
			spritePet.spriteName = pet_Count.ToString();
		}else{
			spritePet.gameObject.SetActive(false);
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
