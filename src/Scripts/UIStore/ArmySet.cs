/*
 * Awake publishes the instance; ActiveArmySetUI shows the panel and plays its tween forward with
 * earlier finish callbacks cleared.
 */
using UnityEngine;

/// <summary>
/// 旧商店的尸群设置界面
/// </summary>
public class ArmySet : MonoBehaviour
{
    public static ArmySet Instance;

    [SerializeField]
    private TweenTransform RootTw;

    void Awake()
    {
        Instance = this;
    }

    public void ActiveArmySetUI()
    {
        RootTw.gameObject.SetActive(true);
        RootTw.onFinished.Clear();
        RootTw.PlayForward();
    }
}
