/*
 * Shows the unlock panel with the gold and diamond cost from the given UpgradeCost and plays its
 * tween forward. Quit plays the tween in reverse and, when it finishes, hides the panel by calling
 * QuitWithoutaAnim through a delegate that names the method.
 */
using UnityEngine;

/// <summary>
/// 角色解锁界面: 显示传入的解锁花费
/// </summary>
public class UnLock : MonoBehaviour
{
    public static UnLock Instance;

    [SerializeField]
    private TweenTransform tTran;
    [SerializeField]
    private UILabel GoldLab;
    [SerializeField]
    private UILabel DiamondLab;

    private EventDelegate Evt = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }

    public void ShowUnLock(UpgradeCost cost, Characters id)
    {
        GoldLab.text = cost.UnlockGold.ToString();
        DiamondLab.text = cost.UnlockDiamond.ToString();
        tTran.gameObject.SetActive(true);
        // Clearing drops a hide callback left by an earlier Quit, so the panel is not hidden again
        // when this forward tween ends.
        tTran.onFinished.Clear();
        tTran.PlayForward();
    }

    public void Quit()
    {
        // The delegate finds the method by this string, so it has to match QuitWithoutaAnim
        // exactly.
        Evt.methodName = "QuitWithoutaAnim";
        Evt.target = this;
        tTran.onFinished.Clear();
        tTran.onFinished.Add(Evt);
        tTran.PlayReverse();
    }

    public void QuitWithoutaAnim()
    {
        tTran.gameObject.SetActive(false);
    }
}
