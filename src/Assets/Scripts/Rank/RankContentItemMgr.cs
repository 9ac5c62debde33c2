using UnityEngine;

public class RankContentItemMgr : MonoBehaviour {

	public UISprite SpriteRankIcon;

	public UISprite SpritePortrait;

	public UILabel LabelName;

	public UILabel LabelScore;
}
