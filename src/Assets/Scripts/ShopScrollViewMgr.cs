/*
 * Switches the shop between its gold, jewel and stamina tabs. Each Display method hides all three
 * scroll views and sliders, then shows the chosen pair. It then resets that slider to 0 and
 * repositions the scroll view inside the chosen object, so each tab opens at its start.
 */
using UnityEngine;

public class ShopScrollViewMgr : MonoBehaviour
{
    public static ShopScrollViewMgr Instance;
    [SerializeField]
    private GameObject scrollViewGoldObj;
    [SerializeField]
    private GameObject scrollViewJewelObj;
    [SerializeField]
    private GameObject scrollViewStaminaObj;

    [SerializeField]
    private UISlider goldSlider;
    [SerializeField]
    private UISlider jewelSlider;
    [SerializeField]
    private UISlider staminaSlider;

    /// <summary>
    /// Holds the scroll view found by the last updateScrollViewPosition call, and is replaced on
    /// every call.
    /// </summary>
    private UIScrollView scrollView;

    void Awake()
    {
        Instance = this;
    }
    public void DisplayScrollViewGold()
    {
        closeAllScrollView();
        closeAllSlider();
        this.scrollViewGoldObj.SetActive(true);
        this.goldSlider.gameObject.SetActive(true);
        resetSliderValue(ShopSliderType.GoldSliderType);
        updateScrollViewPosition(scrollViewGoldObj);
    }
    public void DisplayScrollViewJewel()
    {
        closeAllScrollView();
        closeAllSlider();
        this.scrollViewJewelObj.SetActive(true);
        this.jewelSlider.gameObject.SetActive(true);
        resetSliderValue(ShopSliderType.JewelSliderType);
        updateScrollViewPosition(scrollViewJewelObj);
    }
    public void DisplayScrollViewStamina()
    {
        closeAllScrollView();
        closeAllSlider();
        this.scrollViewStaminaObj.SetActive(true);
        this.staminaSlider.gameObject.SetActive(true);
        resetSliderValue(ShopSliderType.StaminaSliderType);
        updateScrollViewPosition(scrollViewStaminaObj);

    }

    /// <summary>
    /// The activeSelf checks skip SetActive on objects that are already hidden.
    /// </summary>
    private void closeAllScrollView()
    {
        if (this.scrollViewGoldObj.activeSelf)
        {
            this.scrollViewGoldObj.SetActive(false);
        }
        if (this.scrollViewJewelObj.activeSelf)
        {
            this.scrollViewJewelObj.SetActive(false);
        }
        if (this.scrollViewStaminaObj.activeSelf)
        {
            this.scrollViewStaminaObj.SetActive(false);
        }
    }
    private void closeAllSlider()
    {
        if (this.goldSlider.gameObject.activeSelf)
        {
            this.goldSlider.gameObject.SetActive(false);
        }
        if (this.jewelSlider.gameObject.activeSelf)
        {
            this.jewelSlider.gameObject.SetActive(false);
        }
        if (this.staminaSlider.gameObject.activeSelf)
        {
            this.staminaSlider.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Looks through obj and its children for a UIScrollView. If none is found, the reference is
    /// null and no update happens.
    /// </summary>
    public void updateScrollViewPosition(GameObject obj)
    {
        scrollView = obj.GetComponentInChildren<UIScrollView>();
        if (scrollView)
        {
            scrollView.UpdatePosition();
        }
    }
    /// <summary>
    /// Any type outside the three cases leaves slider null, and the assignment then throws.
    /// </summary>
    private void resetSliderValue(ShopSliderType type)
    {
        UISlider slider = null;

        switch (type)
        {
            case ShopSliderType.GoldSliderType:
                slider = goldSlider;
                break;
            case ShopSliderType.JewelSliderType:
                slider = jewelSlider;
                break;
            case ShopSliderType.StaminaSliderType:
                slider = staminaSlider;
                break;
        }
        // A value of 0 puts the slider back at its start.
        slider.value = 0;
    }

}
