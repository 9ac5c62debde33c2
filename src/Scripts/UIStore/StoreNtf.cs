/*
 * ActiveStoreNtf shows the notice and restarts its timer. Stopping all coroutines first means a
 * repeat call within delayTime restarts the fade from the beginning, and only the newest timer
 * hides Root.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 旧商店购买后的提示, 显示一会儿后淡出
/// </summary>
public class StoreNtf : MonoBehaviour
{
    public static StoreNtf Instance;

    [SerializeField]
    private float delayTime = 1f;
    [SerializeField]
    private GameObject Root;
    [SerializeField]
    private TweenAlpha Ta;

    void Awake()
    {
        Instance = this;
    }

    public void ActiveStoreNtf()
    {
        Root.SetActive(true);
        StopAllCoroutines();
        StartCoroutine("delayForDisable");
    }

    private IEnumerator delayForDisable()
    {
        Ta.ResetToBeginning();
        Ta.PlayForward();
        yield return new WaitForSeconds(delayTime);
        Root.SetActive(false);
    }
}
