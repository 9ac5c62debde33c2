/*
 * Shows one shop item's owned count, stored in SPPrefs under localType's name, as an "X" label
 * with a scale pop when it changes. It marks the item as selected by copying its sprite into
 * PropMgr's main or secondary selection sprite.
 */
using UnityEngine;

public class PropItemUI : MonoBehaviour
{
    public ToolsInshopType localType;
    [SerializeField]
    private UILabel numtext;

    [SerializeField]
    private GameObject SelectUI;

    [SerializeField]
    private TweenScale Tscale;

    private void OnEnable()
    {
        Tscale.duration = 0.5f;
        // A missing or negative count is shown as 0, and 0 is written back to storage.
        var num = SPPrefs.GetInt(localType.ToString(), 0);
        if (num <= 0)
        {
            num = 0;
            SPPrefs.SetInt(localType.ToString(), 0);
        }

        numtext.text = "X" + num;
    }

    public void Purchase(int num)
    {
        var Num = SPPrefs.GetInt(localType.ToString(), 0);
        // Adds to the stored count without clamping. For example, 3 stored and Purchase(2) gives 5
        // and the label "X5".
        SPPrefs.SetInt(localType.ToString(), Num + num);
        numtext.text = "X" + (Num + num);
        Tscale.ResetToBeginning();
        Tscale.PlayForward();
    }

    public void UpdateNum()
    {
        var Num = SPPrefs.GetInt(localType.ToString(), 0);
        if (Num <= 0)
        {
            Num = 0;
            SPPrefs.SetInt(localType.ToString(), 0);
        }

        numtext.text = "X" + Num;
        Tscale.ResetToBeginning();
        Tscale.PlayForward();
    }

    public void DisableSelected()
    {
        SelectUI.SetActive(false);
    }

    public void EnableSelected()
    {
        SelectUI.SetActive(true);
        if (IsMain)
        {
            // Only one of the two PropMgr selection sprites is visible at a time, and IsMain
            // decides which one gets BackSpr's sprite.
            PropMgr.Instance.CurrentSlectItemSpr_Main.spriteName = BackSpr.spriteName;
            PropMgr.Instance.CurrentSlectItemSpr_Main.gameObject.SetActive(true);
            PropMgr.Instance.CurrentSlectItemSpr.gameObject.SetActive(false);
        }
        else
        {
            PropMgr.Instance.CurrentSlectItemSpr.spriteName = BackSpr.spriteName;
            PropMgr.Instance.CurrentSlectItemSpr.gameObject.SetActive(true);
            PropMgr.Instance.CurrentSlectItemSpr_Main.gameObject.SetActive(false);
        }
    }

    public UISprite BackSpr;
    public bool IsMain = true;
}
