/*
 * Drives the role and pet selection screen: OpenRolePetUI shows rootObj and the role list, and
 * DispalyScrollViewRole or DisplayScrollViewPet swap between the two lists. ExitRolePetUI hides
 * the screen and routes back according to MainMenu's current game mode. The Tt and TT objects
 * belong to a guided tutorial. While TutorialMgr reports no tutorial, several entry points destroy
 * the tutorial panels. The Show and Hide tutorial methods raise and restore panel depths.
 */
using UnityEngine;

/// <summary>
/// 角色和宠物系统
/// </summary>
public class RolePetMgr : MonoBehaviour
{
    /// <summary>
    /// 自身
    /// </summary>
    public static RolePetMgr Instance;
    /// <summary>
    /// 角色宠物ui的父物体
    /// </summary>
    [SerializeField]
    private GameObject rootObj;
    /// <summary>
    /// 角色显示按钮
    /// </summary>
    [SerializeField]
    public GameObject roleObj;
    /// <summary>
    /// 宠物显示按钮
    /// </summary>
    [SerializeField]
    private GameObject petObj;
    /// <summary>
    /// 角色选择列表滚动条
    /// </summary>
    [SerializeField]
    public UISlider roleSlider;
    /// <summary>
    /// 宠物选择列表滚动条
    /// </summary>
    [SerializeField]
    private UISlider petSlider;   
    [SerializeField]
    private ButtonClickEffect BtnEff;

    //教学相关
    #region 角色宠物选择教程
    public GameObject TtFinger; //角色点击手指
    public UIPanel TtSelectSceneItem;//名片
    public UIDragScrollView TtDS;//SelectSceneItem的滑动组件
    public UIPanel TtSelectPetItem;//名片
    public UIDragScrollView TtDsPet;//SelectPetItem的滑动组件

    public GameObject TtFinger2; //宠物点击手指
    public UIPanel SelectPetMenu;//名片
    public GameObject TtPetFinger;
    //奈子角色教学
    public GameObject TtCharacterChooseObjP;
    public GameObject TtCharacterOriObj;
    public GameObject TTBtnJH;
    public GameObject TTBtnNext;
    #endregion
    private void Awake()
    {
        Instance = this;
        DesRolePanole();
    }

    void OnEnable()
    {
        // GameObject.Destroy given a component removes only that UIPanel, not its GameObject, and
        // the removal is deferred until the end of the frame.
        if (!TutorialMgr.Instance.IsTutorial)
            GameObject.Destroy(TtSelectSceneItem);
        TtCharacterChooseObjP.SetActive(false);
        TTBtnJH.gameObject.SetActive(false);
        TTBtnNext.SetActive(false);
    }
    /// <summary>
    /// 销毁滑动组件
    /// </summary>
    public void DesRolePanole()
    {
        // The Unity object check skips this once TtSelectSceneItem has been destroyed, so later
        // calls do nothing further here.
        if (!TutorialMgr.Instance.IsTutorial && TtSelectSceneItem)
        {
            UIPanel temp = TtSelectSceneItem.GetComponent<UIPanel>();
            if (temp)
            {
                GameObject.Destroy(temp);
            }
        }
        // Outside the tutorial both pet tutorial panels are removed; SelectPetMenu is destroyed
        // only together with TtSelectPetItem, and only while TtSelectPetItem still exists.
        if (!TutorialMgr.Instance.IsTutorial && TtSelectPetItem)
        {
            GameObject.Destroy(TtSelectPetItem);
            if (SelectPetMenu)
            {
                GameObject.Destroy(SelectPetMenu);
            }
        }        
    }

    /// <summary>
    /// 开启角色和宠物界面
    /// </summary>
    public void OpenRolePetUI()
    {
        if (!TutorialMgr.Instance.IsTutorial)
            GameObject.Destroy(TtSelectSceneItem);
        // The flag is set before the list is shown; ExitRolePetUI clears it only on the WJ path.
        MainMenu.IsDisplayRolePet = true;
        rootObj.SetActive(true);

        DispalyScrollViewRole();

    }
    /// <summary>
    /// 关闭角色和宠物ui界面
    /// </summary>
    public void CloseRolePetUI()
    {
        rootObj.SetActive(false);
    }
    /// <summary>
    /// 退出角色和宠物显示
    /// </summary>
    public void ExitRolePetUI()
    {
        rootObj.SetActive(false);

        Debug.LogError("MainMenu.Instance._CurrentModel ============"+MainMenu.Instance._CurrentModel);
        // Routing depends on MainMenu.Instance._CurrentModel: CG shows the mini map and hides two
        // menu objects, RUN goes back to map selection, and WJ opens the rank screen; any other
        // mode just leaves the screen hidden.
        if (MainMenu.Instance._CurrentModel == GameMode.CG)
        {
            MiniMapSelect.Instance.ShowMiniMap();
            MainMenu.Instance.CGandTiaozhanBtnObj.SetActive(false);
            MainMenu.Instance.ZombieShowObj.SetActive(false);
        }
        else if (MainMenu.Instance._CurrentModel == GameMode.RUN)
        {           
            MainMenu.Instance.BackMapSelect();          
        }
        else if (MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            // rootObj is already inactive at this point, so CloseRolePetUI repeats that step
            // before the rank screen opens.
            Instance.CloseRolePetUI();
            //走排行榜界面
            RankMgr.Instance.OpenRankNewUI();
            MainMenu.IsDisplayRolePet = false;
            return;
        }

    }
    /// <summary>
    /// 显示角色列表
    /// </summary>
    public void DispalyScrollViewRole()
    {
        petObj.SetActive(false);
        roleObj.SetActive(true);
        RolePetDataMgr.Instance.ChangeRoleUseState();
        Characters chs = PlayerDataMgr.Instance.GetCurrentUseRole();
        Debug.LogError("Currc ================="+chs);
        // Sets the scroll position for each role within the slider's 0 to 1 range; for example,
        // Jackson puts the list at 0.676 and Qing at the far end, 1.0. A role without a case
        // leaves the slider where it was.
        switch (chs)
        {
            case Characters.Normal:
                roleSlider.value = 0;
                break;
            case Characters.Peri:
                roleSlider.value = 0.3f;
                break;
            case Characters.Police:
                roleSlider.value = 0.0f;
                break;
            case Characters.Qing:
                roleSlider.value = 1.0f;
                break;
            case Characters.Jackson:
                roleSlider.value = 0.676f;
                break;
        }
    }
    /// <summary>
    /// 显示宠物列表
    /// </summary>
    public void DisplayScrollViewPet()
    {
        roleObj.SetActive(false);
        petObj.SetActive(true);
        RolePetDataMgr.Instance.ChangePetUseState();
        // The pet list always opens scrolled to its start, while ShowTutorialPetSelect moves it to
        // the end at 1.
        petSlider.value = 0;

        if (TutorialMgr.Instance.IsTutorial)
        {
            TutorialMgr.Instance.NextStep();
        }
        // IsTutorial is read again after NextStep, so if that step change leaves the flag false,
        // the tutorial pet panels are removed in this same call.
        if (!TutorialMgr.Instance.IsTutorial)
        {
            Destroy(TtSelectPetItem);
            if (SelectPetMenu)
            {
                GameObject.Destroy(SelectPetMenu);
            }
        }
    }

    public void ShowPet()
    {
        BtnEff.ClickButtonTwo();
    }

    //教学相关
    #region 角色和宠物教程相关
    /// <summary>
    /// 角色选择 教学开启
    /// </summary>
    public void ShowTutorialCharacterSelect()
    {
        // Each call replaces the clone: the previous child of TtCharacterChooseObjP is destroyed
        // before a fresh copy of TtCharacterOriObj is made.
        TtFinger.SetActive(true);
        TtCharacterChooseObjP.SetActive(true);
        if (TtCharacterChooseObjP.transform.childCount > 0)
            Destroy(TtCharacterChooseObjP.transform.GetChild(0).gameObject);

        GameObject g = Instantiate(TtCharacterOriObj.gameObject) as GameObject;
        // Assigning parent keeps the world transform, so localScale and localPosition are set
        // afterwards to place the clone at 0.8 scale in the center of its parent.
        g.transform.parent = TtCharacterChooseObjP.transform;
        g.transform.localScale = Vector3.one*0.8f;

        g.transform.localPosition = Vector3.zero;
        TTBtnJH.gameObject.SetActive(true);

    }

    public void HideTutorialCharacterSelect()
    {
        TtFinger.SetActive(false);
        TtCharacterChooseObjP.SetActive(false);
        if (TtCharacterChooseObjP.transform.childCount > 0)
            Destroy(TtCharacterChooseObjP.transform.GetChild(0).gameObject); 
        TTBtnJH.gameObject.SetActive(false);
    }

    public void ShowTutorialPetSelect()
    {
        TtFinger2.SetActive(true);
        // Multiplying depth by ten lifts the pet card above the rest of the list, and
        // HidePetSelect divides it back, so 3 becomes 30 and returns to 3. Because the division is
        // on integers, the calls must stay paired.
        TtSelectPetItem.depth *= 10;
        // With drag disabled, the list cannot be scrolled away from the card while the finger is
        // shown; petSlider at 1 scrolls the list to its end.
        TtDsPet.enabled = false;
        petSlider.value = 1f;
    }

    public void HideTutorialPetSelect()
    {
        TtFinger2.SetActive(false);
        TtSelectPetItem.depth /= 10;
        TtDsPet.enabled = true;

        TTBtnNext.SetActive(true);
    }

    public void ShowPetSelectMenu()
    {
        SelectPetMenu.depth *= 10;
        TtPetFinger.gameObject.SetActive(true);
    }

    public void HidePetSelectMenu()
    {
        SelectPetMenu.depth /= 10;
        TtPetFinger.gameObject.SetActive(false);
    }

    public void Back()
    {
        ExitRolePetUI();
    }

    public void Next()
    {
        MainMenu.Instance.ShowTools();

        // The tutorial advances here only in the ChoosePetOk state, so Next pressed at any other
        // step leaves TutorialMgr untouched.
        if (TutorialMgr.Instance.IsTutorial && TutorialMgr.Instance._CurrentState.Equals(TutorialMgr.TutorialState.ChoosePetOk))
            TutorialMgr.Instance.NextStep();

        TTBtnNext.SetActive(false);

        if (MainMenu.PopWindId == 3 && !TutorialMgr.Instance.IsTutorial)
        {
            // Integer Random.Range excludes its upper bound, so the values 1 to 9 taken mod 3 give
            // 1, 2 and 0 three times each. That makes one chance in three each for the character
            // introduction, the pet introduction and the random gift. When ShowIntroduce returns
            // false, nothing else is opened in its place.
            int r = Random.Range(1,10)%3;
            if(r == 1)
            {
                if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character, false))
                    return;
            }
            else if (r == 2)
            {
                if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet, false))
                    return;
            }
            else
            {
                Gift.Instance.OpenRandomGiftUI(false);
            }
        }
    }
    #endregion
}
