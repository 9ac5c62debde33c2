/*
 * Shows a single in-game tool indicator: ShowPropProgress opens it with the RWing or DWing icon
 * (other types keep the last icon), UpdateWingPropProgress writes a number into its label,
 * StartFlash turns on its alpha tween, and Show or Hide turn that tween off again.
 */
using UnityEngine;

public class PropHint : MonoBehaviour {
    [SerializeField]
    private GameObject PropRoot;
    [SerializeField]
    private UISprite PropSprite;
    [SerializeField]
    private UILabel PropLabel;

    public static PropHint Instance;
    void Awake()
    {
        Instance = this;
    }

    public void ShowPropProgress(ToolsInshopType type)
    {
        PropRoot.SetActive(true);
        PropRoot.GetComponent<TweenAlpha>().enabled = false;
        switch (type)
        {
            case ToolsInshopType.RWing: PropSprite.spriteName = "daoju8"; break;
            case ToolsInshopType.DWing: PropSprite.spriteName = "daoju7"; break;
        }
    }

    public void UpdateWingPropProgress(int dis)
    {
        PropLabel.text = dis.ToString();
    }

    public void HidePropProgress()
    {
        PropRoot.GetComponent<TweenAlpha>().enabled = false;
        PropRoot.SetActive(false);
    }


    public void StartFlash()
    {
        this.PropRoot.GetComponent<TweenAlpha>().enabled = true;
    }
}
