/*
 * Drives the chest button and the remaining-cost label on the card screen. OpenChestButton is
 * reused for three modes: open one, open all and open again. Each mode swaps the button's normal
 * and disabled sprite names and retargets the single shared EventDelegate to a method on CardMove.
 * OnEnable resets the cost label from the free-lottery flag, hides it, and 0.15 seconds later
 * switches the button to open-one mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardContentHandle : MonoBehaviour {

    public static CardContentHandle Instance;

    public UIButton OpenChestButton;
    public UIButton RefreshChestButton;

    public UILabel LeftCostLab;
    public UISprite BaZheSprite;


    private string openChestImg = "dkbx";
    private string openAllChestImg = "qbbx";
    private string againOpenChestImg = "zcyb";

    private string disableOpenChestImg = "dkbx1";
    private string disableOpenAllChestImg = "qbbx1";
    private string disableAgainOpenChestImg = "zcyb1";


    /// <summary>
    /// One delegate is reused by every mode. Its target and method are overwritten on each switch,
    /// so only the most recent mode's handler is live.
    /// </summary>
    private EventDelegate ed = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Shows 140 when the lottery is free and 144 otherwise. CardItem later parses this label
        // as an integer to recompute it.
        if (PlayerDataMgr.Instance.IsFreeLottery)
        {
            LeftCostLab.text = "140";
        }
        else
        {
            LeftCostLab.text = "144";
        }
        LeftCostLab.gameObject.SetActive(false);

        BaZheSprite.gameObject.SetActive(false);
        StartCoroutine(delayLoad());
    }

    /// <summary>
    /// 是否能够点击按钮：Open代表打开宝箱按钮，Refresh刷新宝箱按钮
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isEnable"></param>
    public void IsEnableChestButton(ChestButtonType type, bool isEnable)
    {
        switch (type)
        {
            case ChestButtonType.Open:
                OpenChestButton.isEnabled = isEnable;
                break;
            case ChestButtonType.Refresh:
                RefreshChestButton.isEnabled = isEnable;
                break;
        }
    }

    public void LeftLabelShow(bool isShow)
    {
        // When hiding while not free, the text stays as it was. The free flag forces 140 whether
        // the label is shown or hidden.
        if (isShow && !PlayerDataMgr.Instance.IsFreeLottery)
        {
            LeftCostLab.text = "144";
        }
        else if (PlayerDataMgr.Instance.IsFreeLottery)
        {
            LeftCostLab.text = "140";
        }
        LeftCostLab.gameObject.SetActive(isShow);
        BaZheSprite.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 按钮生成牌
    /// </summary>
    public void StartOpenChestFunc(bool isShowLeble = false)
    {

        if (isShowLeble)
        {
            LeftCostLab.gameObject.SetActive(false);
            BaZheSprite.gameObject.SetActive(false);
        }
        
        OpenChestButton.normalSprite = openChestImg;
        OpenChestButton.disabledSprite = disableOpenChestImg;
        // Clearing onClick before adding keeps exactly one handler on the button.
        OpenChestButton.onClick.Clear();
        ed.target = CardMove.Instance;
        ed.methodName = "OpenChest";
        OpenChestButton.onClick.Add(ed);
    }

    //再次开宝箱
    public void AgainOpenChestFunc(bool isShowLable = false)
    {
        if (isShowLable)
        {
            LeftCostLab.gameObject.SetActive(false);
            BaZheSprite.gameObject.SetActive(false);
        }


        OpenChestButton.normalSprite = againOpenChestImg;
        OpenChestButton.disabledSprite = disableAgainOpenChestImg;
        OpenChestButton.onClick.Clear();
        ed.target = CardMove.Instance;
        ed.methodName = "OpenChest";
        OpenChestButton.onClick.Add(ed);
    }

    //开启全部宝箱
    public void StartOpenAllChestFunc()
    {
        OpenChestButton.normalSprite = openAllChestImg;
        OpenChestButton.disabledSprite = disableOpenAllChestImg;
        OpenChestButton.onClick.Clear();
        ed.target = CardMove.Instance;
        ed.methodName = "OpenAllChest";
        OpenChestButton.onClick.Add(ed);
    }

    /// <summary>
    /// Waits briefly after OnEnable, then sets open-one mode with the cost labels hidden.
    /// </summary>
    IEnumerator delayLoad()
    {
        yield return new WaitForSeconds(0.15f);
        StartOpenChestFunc(true);
    }
}
