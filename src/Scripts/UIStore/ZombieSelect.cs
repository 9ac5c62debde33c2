/*
 * Awake publishes the instance; ActiveZombieSelect shows the panel and plays its tween forward
 * with earlier finish callbacks cleared.
 */
using UnityEngine;

/// <summary>
/// 旧商店的僵尸选择界面
/// </summary>
public class ZombieSelect : MonoBehaviour
{
    public static ZombieSelect Instance;

    [SerializeField]
    private TweenTransform RootTw;

    void Awake()
    {
        Instance = this;
    }

    public void ActiveZombieSelect()
    {
        RootTw.gameObject.SetActive(true);
        RootTw.onFinished.Clear();
        RootTw.PlayForward();
    }
}
