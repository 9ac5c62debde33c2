/*
 * Keeps a role badge and a pet badge in step with the pending unlock counts from the player data.
 * Both badges refresh on Start and on every enable. The Hide methods clear one badge until its
 * next refresh.
 */
using UnityEngine;

public class RolePetHint : MonoBehaviour {

	public static RolePetHint Instance;

	[SerializeField] UISprite spriteRole;
    [SerializeField] UISprite spritePet;


	void Awake(){
		Instance = this;
	}

	void OnEnable(){
		DisplayNeedUnlockRoleCount ();
        DisplayNeedUnlockPetCount();
	}

	void Start () {
		
        DisplayNeedUnlockRoleCount();
        DisplayNeedUnlockPetCount();
	}

    public void HideRoleHint()
    {
        spriteRole.gameObject.SetActive(false);
    }
    public void HidePetHint()
    {
        spritePet.gameObject.SetActive(false);
    }

	public void DisplayNeedUnlockRoleCount(){

		// A count of 2 shows the badge with sprite name "2". A count of 0 or below hides it.
		int role_Count = PlayerDataMgr.Instance.GetNeedLockRoleCount ();
		if (role_Count > 0) {
			spriteRole.gameObject.SetActive(true);
			spriteRole.spriteName = role_Count.ToString();
		}else{
			spriteRole.gameObject.SetActive(false);
		}
	}

    public void DisplayNeedUnlockPetCount()
    {

        // Works the same way as the role count, using the pending pet count instead.
        int pet_Count = PlayerDataMgr.Instance.GetNeedLockPetCount();
        if (pet_Count > 0)
        {
            spritePet.gameObject.SetActive(true);
            spritePet.spriteName = pet_Count.ToString();
        }
        else
        {
            spritePet.gameObject.SetActive(false);
        }
    }
}
