/*
 * Awake publishes the instance; ActiveKangxingUI shows the panel and plays its tween forward with
 * earlier finish callbacks cleared.
 */
using UnityEngine;

/// <summary>
/// 旧商店的抗性界面
/// </summary>
public class Kangxing : MonoBehaviour
{
    public static Kangxing Instance;

    [SerializeField]
    private TweenTransform RootTw;

    void Awake()
    {
        Instance = this;
    }

    public void ActiveKangxingUI()
    {
        RootTw.gameObject.SetActive(true);
        RootTw.onFinished.Clear();
        RootTw.PlayForward();
    }
}
