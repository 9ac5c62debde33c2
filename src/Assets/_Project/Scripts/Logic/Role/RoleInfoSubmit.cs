/*
 * Backs the submit and close buttons of the role info panel by comparing the pending avatar and
 * name (the submit widgets) with the displayed ones (the display widgets). UpdateInfo copies the
 * pending choices into the displayed widgets and then closes the panel.
 */
using UnityEngine;

public class RoleInfoSubmit : MonoBehaviour
{
    public static RoleInfoSubmit Instance;

    [SerializeField]
    private UISprite submitSprite;
    [SerializeField]
    private UILabel submitLab;

    [SerializeField]
    private UISprite displaySprite;
    [SerializeField]
    private UILabel displayLab;

    void Awake()
    {
        Instance = this;
    }

    public void CloseRoleInfo()
    {
        RoleInfoUIControl.Instance.CloseRoleInfoUI();
    }

    /// <summary>
    /// When the sprite names match and the trimmed pending name equals the displayed text, nothing
    /// has changed, so the panel closes without any network call.
    /// </summary>
    public void SubmitRoleInfo()
    {
        //如果没做修改的情况下，不联网直接关闭
        if (submitSprite.spriteName.Equals(displaySprite.spriteName) && submitLab.text.Trim().Equals(displayLab.text))
        {
            RoleInfoUIControl.Instance.CloseRoleInfoUI();
        }
        else if (ShopData.Instance.Coins >= 0 && SPPrefs.GetInt("IsCreateUser", 0) == 0)
        {
        }
        
    }

    /// <summary>
    /// The name is trimmed when copied, so a later SubmitRoleInfo with no further edits finds the
    /// two sides equal.
    /// </summary>
    public void UpdateInfo()
    {
        displaySprite.spriteName = submitSprite.spriteName;
        displayLab.text = submitLab.text.Trim();
        RoleInfoUIControl.Instance.CloseRoleInfoUI();
    }
}
