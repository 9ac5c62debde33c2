/*
 * A row for a pending friend request. Init shows the requester's icon and name, then binds the
 * agree and refuse buttons with the same user id. Agree sends a MakeFriend request and refuse
 * sends an IgnoreFriendRequest. Neither handler refreshes a list afterward.
 */
using UnityEngine;

public class WaitReviveItem : MonoBehaviour {

	private string userId;

	[SerializeField] UISprite iconSprite;
	[SerializeField] UILabel nameLab;
	[SerializeField] UIButton agreeButton;
	[SerializeField] UIButton refuseButton;

	EventDelegate agreeEd = new EventDelegate();
	EventDelegate refuseEd = new EventDelegate();

	public void InitWaitReviveItem(FriendDataItem data){
		userId = data.UserId;

		iconSprite.spriteName = "tx" + data.Icon;
		nameLab.text = data.UserName;


		agreeEd.target = this;
		agreeEd.methodName = "AgreeFriend";
		agreeEd.parameters [0] = new EventDelegate.Parameter (userId);

		refuseEd.target = this;
		refuseEd.methodName = "RefuseFriend";
		refuseEd.parameters [0] = new EventDelegate.Parameter (userId);

		// Both buttons are cleared before adding, so a re-initialized row answers only for its
		// current user.
		agreeButton.onClick.Clear ();
		agreeButton.onClick.Add (agreeEd);

		refuseButton.onClick.Clear ();
		refuseButton.onClick.Add (refuseEd);
	}

	public void AgreeFriend(string friendId){
		NetWorkMgr.Instance.MakeFriend (friendId);
	}

	public void RefuseFriend(string friendId){
		NetWorkMgr.Instance.IgnoreFriendRequest (friendId);
	}
}
