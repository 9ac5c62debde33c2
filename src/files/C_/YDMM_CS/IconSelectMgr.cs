/*
 * Lets the player pick one of ten avatars. Each ClickButtonN stores the 1-based icon number N+1,
 * hides every selection marker and shows marker N. SubmitSelect writes that number as a string to
 * PlayerDataMgr.Icon, sets the target sprite to "tx" plus the number, and sends it through
 * NetWorkMgr.UpdateUserInfo. Nothing is stored until SubmitSelect runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconSelectMgr : MonoBehaviour
{
    [SerializeField]
    private UISprite needModifyIconSprite;
    /// <summary>
    /// Must hold at least ten markers in button order, because ClickButton9 indexes 9.
    /// </summary>
    [SerializeField]
    private List<GameObject> selectedSpriteList = new List<GameObject>();

    /// <summary>
    /// The 1-based icon number, from 1 to 10. OnEnable does not reset it, so a pick made earlier
    /// and not submitted is still what SubmitSelect sends.
    /// </summary>
    private int iconMark = 1;

    void OnEnable()
    {
        // Every marker is hidden on enable, even though iconMark keeps its old value.
        resetSelectedSprite();
    }
    public void ClickButton0() {
        iconMark = 1;
        resetSelectedSprite();
        // For example, ClickButton0 sets iconMark 1 and shows marker 0.
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton1()
    {
        iconMark = 2;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton2()
    {
        iconMark = 3;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton3()
    {
        iconMark = 4;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton4()
    {
        iconMark = 5;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton5()
    {
        iconMark = 6;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton6()
    {
        iconMark = 7;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton7()
    {
        iconMark = 8;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton8()
    {
        iconMark = 9;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void ClickButton9()
    {
        iconMark = 10;
        resetSelectedSprite();
        changeSelectedSpriteState(iconMark - 1);
    }
    public void SubmitSelect()
    {
        switchIcon(iconMark);
    }

    /// <summary>
    /// 更改图片
    /// </summary>
    void switchIcon(int no)
    {
        int currentIcon = 0;
        currentIcon = no;
        // For example, no 4 stores Icon "4", the sprite becomes "tx4", and "4" is sent to the
        // server.
        PlayerDataMgr.Instance.Icon = currentIcon.ToString();
        needModifyIconSprite.spriteName = "tx" + PlayerDataMgr.Instance.Icon;
        NetWorkMgr.Instance.UpdateUserInfo(PlayerDataMgr.Instance.Icon);
    }
    void resetSelectedSprite()
    {
        for (int i = 0; i < selectedSpriteList.Count;i++ )
        {
            selectedSpriteList[i].SetActive(false);
        }
    }
    void changeSelectedSpriteState(int spriteNo) {
        selectedSpriteList[spriteNo].SetActive(true);
    }

}
