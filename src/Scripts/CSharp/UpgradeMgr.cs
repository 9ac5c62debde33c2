/*
 * Shows the upgrade panel with the level, gold and diamond cost from the given UpgradeCost and
 * plays its tween forward. Quit plays the tween in reverse and, when it finishes, hides the panel
 * by calling QuitWithOutAnim through a delegate that names the method.
 */
using UnityEngine;

/// <summary>
/// 角色升级界面: 显示传入的等级和升级花费
/// </summary>
public class UpgradeMgr : MonoBehaviour
{
    public static UpgradeMgr Instance;

    [SerializeField]
    private TweenTransform tTran;
    [SerializeField]
    private UILabel LevelLab;
    [SerializeField]
    private UILabel GoldLab;
    [SerializeField]
    private UILabel DiamondLab;

    private EventDelegate Evt = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }

    public void ShowUpGrade(UpgradeCost cost, Characters id)
    {
        LevelLab.text = "LV." + cost.Level;
        GoldLab.text = cost.Needgold.ToString();
        DiamondLab.text = cost.NeedDiamonds.ToString();
        tTran.gameObject.SetActive(true);
        // Clearing drops a hide callback left by an earlier Quit, so the panel is not hidden again
        // when this forward tween ends.
        tTran.onFinished.Clear();
        tTran.PlayForward();
    }

    public void Quit()
    {
        // The delegate finds the method by this string, so it has to match QuitWithOutAnim
        // exactly, including its spelling.
        Evt.methodName = "QuitWithOutAnim";
        Evt.target = this;
        tTran.onFinished.Clear();
        tTran.onFinished.Add(Evt);
        tTran.PlayReverse();
    }

    public void QuitWithOutAnim()
    {
        tTran.gameObject.SetActive(false);
    }
}
