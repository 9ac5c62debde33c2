/*
 * Shows one of the two mail scroll views with its scroll bar. Each Display method first hides both
 * views and both bars, then turns on its own pair and resets its scroll position, so only one pair
 * is visible afterwards.
 */
using UnityEngine;

public class MailScrollViewMgr : MonoBehaviour {
	public static MailScrollViewMgr Instance;

	[SerializeField]
	GameObject SystemMailObj;
	[SerializeField]
	GameObject MyMailObj;

	[SerializeField]
	UIScrollBar scrollBarSystemMail;
	[SerializeField]
	UIScrollBar scrollBarMyMail;

	void Awake(){
		Instance = this;

	}

	public void DisplayScrollViewSystemMail(){
		closeAllScrollView ();
		scrollBarSystemMail.gameObject.SetActive (true);
		SystemMailObj.SetActive (true);
		resetScrollViewPosition (SystemMailObj,scrollBarSystemMail);
	}

	public void DisplayScrollViewMyMail(){
		closeAllScrollView ();
		scrollBarMyMail.gameObject.SetActive (true);
		MyMailObj.SetActive (true);
		resetScrollViewPosition (MyMailObj,scrollBarMyMail);
	}

	void closeAllScrollView(){
		if (SystemMailObj.activeSelf) {
			SystemMailObj.SetActive (false);
		}
		if (MyMailObj.activeSelf) {
			MyMailObj.SetActive (false);
		}

		if (scrollBarSystemMail.gameObject.activeSelf) {
			scrollBarSystemMail.gameObject.SetActive (false);
		}
		if (scrollBarMyMail.gameObject.activeSelf) {
			scrollBarMyMail.gameObject.SetActive (false);
		}


	}

	void resetScrollViewPosition(GameObject scrollViewObj,UIScrollBar scrollBarObj){
		UIScrollView sv = scrollViewObj.GetComponentInChildren<UIScrollView> ();
		sv.UpdatePosition ();
		// A value of 0 moves the bar to its start, so a reopened tab does not keep its old scroll
		// offset.
		scrollBarObj.value = 0;
	}


}
