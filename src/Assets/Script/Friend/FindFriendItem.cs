/*
 * Shows one search result row with icon and name, and wires its add button so a click sends a
 * friend request for that user, removes the row and has FriendDataMgr reflow its grids.
 */
using UnityEngine;

/// <summary>
/// 发现好友好友面板的item.
/// </summary>
public class FindFriendItem : MonoBehaviour
{
		private string userId;
		[SerializeField]
		UISprite iconSprite;
		[SerializeField]
		UILabel nameLab;
		[SerializeField]
		UIButton addButton;

		EventDelegate addEd = new EventDelegate ();


		public void InitFindFriendItem (FriendDataItem data)
		{

				userId = data.UserId;
				iconSprite.spriteName = "tx" + data.Icon;
				nameLab.text = data.UserName;

				addEd.target = this;
				addEd.methodName = "AddFriend";
				// Binds the userId captured above as the argument AddFriend receives when the
				// button is clicked.
				addEd.parameters [0] = new EventDelegate.Parameter (userId);
				addButton.onClick.Clear ();
				addButton.onClick.Add (addEd);
		}

		public void AddFriend (string friendId)
		{
				NetWorkMgr.Instance.AddFriend (friendId);
				// DestroyImmediate rather than Destroy, so the row is already gone when the grid
				// reposition that follows runs.
				DestroyImmediate (gameObject);
				FriendDataMgr.Instance.UpgradeRecomendGrid ();
		}
}
