/*
 * Toggles the role customization panel on click and tracks whether it is open in IsOpen. Opening
 * first dismisses the upgrade and unlock views without animation, closes the friend panel if it is
 * open, and then shows the role selection UI. Closing plays RoleSelectMgr's exit tween.
 */
using UnityEngine;
using System.Collections;

public class RoleInfoUIControl : MonoBehaviour
{
    public static RoleInfoUIControl Instance;

    [SerializeField]
    private Transform roleInfoModifyUI;

    public bool IsOpen = false;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    void OnClick()
    {
        if (!IsOpen)
        {
            openRoleInfoUI();
        }
        else
        {
            CloseRoleInfoUI();
        }
    }

    /// <summary>
    /// 打开角色个性化设置界面
    /// </summary>
    void openRoleInfoUI()
    {
        UpgradeMgr.Instance.QuitWithOutAnim();
        UnLock.Instance.QuitWithoutaAnim();
        if (FriendsBtnHandle.Instance.isOpen)
        {
            FriendsBtnHandle.Instance.CloseFriendUI();
        }
        RoleSelectMgr.Instance.EnableRoleSelectUI();
        IsOpen = true;
    }

    public void CloseRoleInfoUI()
    {
        RoleSelectMgr.Instance.Quit();
        IsOpen = false;
        // The coroutine is started by its string name, so this must match the method name exactly.
        StartCoroutine("delayDisplayZombies");
    }

    IEnumerator delayDisplayZombies()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
