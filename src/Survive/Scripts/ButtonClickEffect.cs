/*
 * ClickButtonTwo marks the second sprite as the chosen tab by tinting it dark grey, and sets the
 * first back to white.
 */
using UnityEngine;

/// <summary>
/// 角色/宠物两个页签按钮的点击效果
/// </summary>
public class ButtonClickEffect : MonoBehaviour
{
    [SerializeField]
    UISprite spriteOne, spriteTwo;

    Color32 beforeClickColor = new Color32(255, 255, 255, 255);
    Color32 afterClickColor = new Color32(58, 58, 58, 255);

    public void ClickButtonTwo()
    {
        spriteOne.color = beforeClickColor;
        spriteTwo.color = afterClickColor;
    }
}
