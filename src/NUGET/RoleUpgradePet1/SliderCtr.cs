/*
 * Shows a value on a progress bar as a fraction of a base number, with a label holding either the
 * raw value or a percentage.
 */
using UnityEngine;

public class SliderCtr : MonoBehaviour {

    public UILabel ShowLabel;
    public UIProgressBar _ValueBar;


    public void ResetBar()
    {
        _ValueBar.value = 0f;
    }
    public void SetVale(float baseNum,float P_Value)
    {
        // Example: baseNum 200 and P_Value 50 give 0.25. A baseNum of 0 yields an infinite or NaN
        // float, not an exception.
        _ValueBar.value = P_Value / baseNum;
        ShowLabel.text = P_Value.ToString();
    }
    public void SetVale100(float baseNum, float P_Value)
    {
        _ValueBar.value = P_Value / baseNum;
        // The value is scaled by 100 and truncated, so 0.256 shows "25%".
        ShowLabel.text = ((int)(P_Value*100))+"%";
    }
    
}
