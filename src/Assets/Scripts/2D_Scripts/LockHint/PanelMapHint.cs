/*
 * Shows at most one map hint sprite: the one for the scene that the player data reports as next to
 * unlock. It refreshes on Start and on every enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelMapHint : MonoBehaviour {

	public static PanelMapHint Instance;

	[SerializeField] List<UISprite> mapSpriteList = new List<UISprite>();

	void Awake(){
		Instance = this;
	}

	void OnEnable(){
		DisplayNeedUnlockRoleSprite ();
	}

	void Start () {

		DisplayNeedUnlockRoleSprite ();

	}

	public void DisplayNeedUnlockRoleSprite(){

		UnlockSceneType type = PlayerDataMgr.Instance.GetCurrentNeedLockScene ();
		noDisplayAllMapHintSprite ();
		if (type != UnlockSceneType.Default) {
			// The enum value is used directly as a list index, so the inspector list must follow
			// UnlockSceneType order, and an index at or past its count throws.
			mapSpriteList [(int)type].gameObject.SetActive (true);
		}				
	}

	void noDisplayAllMapHintSprite(){

		for (int i = 0; i < mapSpriteList.Count; i++) {
			mapSpriteList[i].gameObject.SetActive(false);
		}
	}
}
