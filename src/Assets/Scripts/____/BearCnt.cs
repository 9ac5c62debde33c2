/*
 * Keeps a static collected count and shows it in BearCntLb under RootObj. Start registers the
 * singleton, hides the root and zeroes the count; AddBearcnt increments and refreshes the label
 * without showing the root.
 */
using UnityEngine;
/// <summary>
/// 当前收集蛋的收集数目
/// </summary>
public class BearCnt : MonoBehaviour
{
    public GameObject RootObj;
    public UILabel BearCntLb;
    public static int BearCntNum = 0;
    public static BearCnt Instance = null;
    void Start()
    {
        Instance = this;
        RootObj.SetActive(false);
        BearCntNum = 0;
    }
    //显示收集数目
    public void ShowBearCnt()
    {
        RootObj.SetActive(true);
        BearCntLb.text = BearCntNum.ToString();
    }
    //收集增加数目
    public void AddBearcnt()
    {
        BearCntNum++;
        BearCntLb.text = BearCntNum.ToString();
    }
    //隐藏收集数目
    public void HideBearcnt()
    {
        RootObj.SetActive(false);
    }
}
