/*
 * Pre-fills the glyph textures of two dynamic fonts in Awake, so the listed characters are already
 * rasterized before any UI text draws them.
 */
using UnityEngine;

public class FontCach : MonoBehaviour {
	public Font BaseFont;
	public Font ChinseFont;
	// Use this for initialization
	void Awake () {
		string characterString = "0123456789qazwsxedcrfvtgbyhnujmiklopl,";

		// Characters not listed here are added to the texture only when first used.
		BaseFont.RequestCharactersInTexture(characterString);


		string strChinse = "加载资源欢迎来到幽月墓地首先介绍下UI界面太棒了开始教程吧太棒了!让我们开始下一步新手教程吧!做得不错!让我们进入下步新手教程吧哇!漂亮!让我们进入下一步新手教程吧!点击闯按钮进入角色选择!在这里可以选择不同的角色,体验每种角色超爽的专有技能在这里你可以选择不同坐骑体验快人一步!点击闯关按钮进入道具选择！在这里你可以选择不同的道具,帮你度过游戏难关!恭喜您装备成功入游戏!欢迎来到\"幽月墓地\".首先介绍下UI界面！欢迎来到新手教程向左移动躲避障碍物向右移动躲避障碍物感染超过一个人类再次点击收放按钮合并僵尸队伍恭喜您完成教程,您将获得次免费接力,开始体验奇幻之旅!尝试感染人类来补充体力!点击跳按钮越过障碍！障碍太多，点击道具按钮，帮您度过难关!尝试点击坐骑按钮,使用坐骑!恭喜您完成新手教程！您将获得一次免费接力机会!";
		
		ChinseFont.RequestCharactersInTexture(strChinse);

	}
}
