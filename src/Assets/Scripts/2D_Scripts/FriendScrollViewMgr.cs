/*
 * Switches among three friend scroll views. Each public Open method first hides all three, then
 * activates its own view and resets that view's slider to 0, so after any Open call only the
 * chosen view is active. Awake stores this component in the static Instance field.
 */
using UnityEngine;

public class FriendScrollViewMgr : MonoBehaviour {
	
	public static FriendScrollViewMgr Instance;

	[SerializeField] GameObject myFriendObj;
	[SerializeField] GameObject addFriendObj;
	[SerializeField] GameObject adfObj;

	[SerializeField] UISlider myFriendSlider;
	[SerializeField] UISlider addFriendSlider;
	[SerializeField] UISlider adfSlider;

	void Awake(){
		Instance = this;
	}

	public void OpenMyFriendScrollView(){
		closeAllScrollView ();
		myFriendObj.SetActive (true);
		resetSliderValue (FriendSliderType.MyFriendSliderType);
	}

	public void OpenAddFriendScrollView(){
		closeAllScrollView ();
		addFriendObj.SetActive (true);
		resetSliderValue (FriendSliderType.AddFriendSliderType);
	}

	public void OpenADFScrollView(){
		closeAllScrollView ();
		adfObj.SetActive (true);
		resetSliderValue (FriendSliderType.ADFSliderType);
	}

	/// <summary>
	/// Picks the slider that matches the type and sets it to 0. A type outside the three cases
	/// leaves every slider unchanged.
	/// </summary>
	void resetSliderValue(FriendSliderType type){
		switch (type) {
		case FriendSliderType.MyFriendSliderType:
			myFriendSlider.value = 0.0f;
			break;
		case FriendSliderType.ADFSliderType:
			adfSlider.value = 0.0f;
			break;
		case FriendSliderType.AddFriendSliderType:
			addFriendSlider.value = 0.0f;
			break;
		}
	}

	/// <summary>
	/// The activeSelf checks only skip redundant calls, since deactivating an object that is
	/// already inactive changes nothing.
	/// </summary>
	void closeAllScrollView(){
		if (myFriendObj.activeSelf) {
			myFriendObj.SetActive (false);
		}
		if(addFriendObj.activeSelf){
			addFriendObj.SetActive (false);
		}
		if(adfObj.activeSelf){
			adfObj.SetActive (false);
		}
	}

}
