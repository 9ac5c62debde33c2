/*
 * At Start, shows the VIP hint sprite only when the player data reports VIP as not active. Callers
 * can later force it with SetVIPHint.
 */
using UnityEngine;

public class VIPHint : MonoBehaviour {

	public static VIPHint Instance;

	[SerializeField] UISprite spriteVIP;

	void Awake(){
		Instance = this;
	}

	void Start () {
		if (PlayerDataMgr.Instance.GetVIPActiveState()) {
			spriteVIP.gameObject.SetActive(false);
		}else{
			spriteVIP.gameObject.SetActive(true);
		}
	}


	public void SetVIPHint(bool isHint){
	
		spriteVIP.gameObject.SetActive (isHint);
	}
}
