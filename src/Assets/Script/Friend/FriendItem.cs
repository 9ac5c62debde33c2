/*
 * Fills one friend-list row with icon, name and VIP mark, keeps the FriendDataItem it was given,
 * and wires the detail button to open the info screen for that friend; DeleteFriend opens a
 * confirm form for the stored id.
 */
using UnityEngine;

/// <summary>
/// 好友列表item.
/// </summary>
public class FriendItem : MonoBehaviour
{
		private string userId;
		[SerializeField]
		UISprite iconSprite;
		[SerializeField]
		UILabel nameLab;
		[SerializeField]
		UIButton ShowdetailBtn;
		[SerializeField]
		UISprite IsVipObj;
		//提取该好友面板上的数据
		private FriendDataItem _localItem;

		EventDelegate delEd = new EventDelegate ();
		EventDelegate detailEd = new EventDelegate ();


		public void InitFriendItem (FriendDataItem data)
		{
                 _localItem = data; 
				 userId = data.UserId;
				iconSprite.spriteName = "tx" + data.Icon;
				nameLab.text = data.UserName;
				if (data.IsVip == 1) 
				{
					IsVipObj.gameObject.SetActive (true);
				} else 
				{
					IsVipObj.gameObject.SetActive (false);
				}

				//info button
				detailEd.target = this;
				detailEd.methodName = "ShowInfoDetail";
				ShowdetailBtn.onClick.Clear ();
				ShowdetailBtn.onClick.Add (detailEd);
		}

		public void DeleteFriend ()
		{
				FrienddeletCfm.Instance.ShowForm (userId);
		}

		/// <summary>
		/// 打开好友信息详细界面
		/// </summary>
		public void ShowInfoDetail (FriendItemData data)
		{
				// Uses the item stored by InitFriendItem, not the parameter, so InitFriendItem
				// must run before the button is clicked.
				FriendInfoMgr.Instance.OpenfriendInfoUI(_localItem);
		}

}
