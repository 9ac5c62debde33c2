/*
 * Handles the three friend tabs. Each click first switches every tab to its off sprite, then
 * lights only the clicked tab and opens the matching list through FriendScrollViewMgr. It also
 * sets the bottom buttons, with the one-key-add object shown only on the recommended tab.
 */
using UnityEngine;

public class FriendButtonMgr : MonoBehaviour 
{

		public static FriendButtonMgr Instance;
		[SerializeField]
		UIButton buttonMyFriend;
		[SerializeField]
		UIButton buttonADF;
		[SerializeField]
		UIButton buttonAddFriend;

		string myFriendOn = "wodehaoyou";
		string myFriendOff = "wodehaoyou1";

		string adfOn = "tuijianhaoyou";
		string adfOff = "tuijianhaoyou1";

		string addFriendOn = "tianjiahaoyou";
		string addFriendOff = "tianjiahaoyou1";

		void Awake ()
		{
				Instance = this;
		}

		public void ClickButtonMyFriend ()
		{
				resetAllButtonState ();
				buttonMyFriend.normalSprite = myFriendOn;
				FriendScrollViewMgr.Instance.OpenMyFriendScrollView ();
				FriendBMButtonMgr.Instance.SetGameObjectActive (false, true);
		}

		public void ClickButtonADF ()
		{
				resetAllButtonState ();
				buttonADF.normalSprite = adfOn;
				FriendScrollViewMgr.Instance.OpenADFScrollView ();
				FriendBMButtonMgr.Instance.SetGameObjectActive (true, true);
		}

		public void ClickButtonAddFriend ()
		{
				resetAllButtonState ();
				buttonAddFriend.normalSprite = addFriendOn;
				FriendScrollViewMgr.Instance.OpenAddFriendScrollView ();
				FriendBMButtonMgr.Instance.SetGameObjectActive (false, true);
		}

		/// <summary>
		/// Must run before the clicked tab's sprite is set, otherwise the tab just lit would be
		/// switched back off.
		/// </summary>
		void resetAllButtonState ()
		{
				buttonMyFriend.normalSprite = myFriendOff;
				buttonADF.normalSprite = adfOff;
				buttonAddFriend.normalSprite = addFriendOff;
		}

	
	
}
