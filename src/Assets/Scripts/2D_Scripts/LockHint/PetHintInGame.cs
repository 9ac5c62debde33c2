/*
 * Shows a badge whose sprite name is the pending pet unlock count, so a count of 3 selects sprite
 * "3". A count of zero or less hides the badge, and the count is re-read on every enable.
 */
using UnityEngine;

public class PetHintInGame : MonoBehaviour {

	public static PetHintInGame Instance;

	[SerializeField] UISprite petSprite;

	void Awake(){
		Instance = this;
	}

	void OnEnable(){
	
		DisplayNeedUnlockPetCount ();
	}

	public void DisplayNeedUnlockPetCount(){
	
		int pet_Count = PlayerDataMgr.Instance.GetNeedLockPetCount ();
		if (pet_Count > 0) {
			petSprite.gameObject.SetActive(true);
			petSprite.spriteName = pet_Count.ToString();
		}else{
			petSprite.gameObject.SetActive(false);
		}
	}
}
