/*
 * Highlights one of six backpack buttons at a time. Each click handler passes its index, 1 to 6,
 * to btnColorStateChange, which first resets every sprite to white and then darkens only the
 * chosen one. OnEnable resets all six, so the panel opens with none darkened.
 */
using UnityEngine;


public class BackpackClickEffectMgr : MonoBehaviour {

	[SerializeField]
	UISprite sprite01, sprite02, sprite03, sprite04, sprite05, sprite06;
    
    Color32 beforeClickColor = new Color32 (255, 255, 255, 255);
    Color32 afterClickColor = new Color32 (58, 58, 58, 255);

	void OnEnable() {
		resetStartState ();
	}

	public void BtnClick01() {
		btnColorStateChange (1);
	}

	public void BtnClick02() {
		btnColorStateChange (2);
	}

	public void BtnClick03() {
		btnColorStateChange (3);
	}

	public void BtnClick04() {
		btnColorStateChange (4);
	}

	public void BtnClick05() {
		btnColorStateChange (5);
	}

	public void BtnClick06() {
		btnColorStateChange (6);
	}

	void btnColorStateChange(int i) {
		resetStartState ();
		switch (i) {
		case 1:
			sprite01.color = afterClickColor;
			break;
		case 2:
			sprite02.color = afterClickColor;
			break;
		case 3:
			sprite03.color = afterClickColor;
			break;
		case 4:
			sprite04.color = afterClickColor;
			break;
		case 5:
			sprite05.color = afterClickColor;
			break;
		case 6:
			sprite06.color = afterClickColor;
			break;
		// An index outside 1 to 6 leaves all six sprites white.
		default: break;
		}
	}

	void resetStartState() {
		sprite01.color = beforeClickColor;
		sprite02.color = beforeClickColor;
		sprite03.color = beforeClickColor;
		sprite04.color = beforeClickColor;
		sprite05.color = beforeClickColor;
		sprite06.color = beforeClickColor;
	}
}
