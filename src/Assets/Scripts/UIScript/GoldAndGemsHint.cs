/*
 * Shows a text message box and hides it with a fade. Quit plays the alpha tween and deactivates
 * Root after delayTime seconds.
 */
using System.Collections;
using UnityEngine;

/// <summary>
///     Coin and diamond message box
/// </summary>
public class GoldAndGemsHint : MonoBehaviour
{
    [SerializeField]
    private UILabel NtfText;

    [SerializeField]
    private float delayTime;

    [SerializeField]
    private GameObject Root;

    [SerializeField]
    private TweenAlpha Ta;

    public void ShowNtf(string ntf)
    {
        Root.SetActive(true);
        NtfText.text = ntf;
        // Cancels a pending hide from an earlier Quit, so that hide cannot close the new message.
        StopAllCoroutines();
        Ta.ResetToBeginning();
    }

    public void OpenShop()
    {
        MainMenuButtonEventMgr.Instance.OpenGoldUI();
        Quit();
    }

    private IEnumerator delayForDisable()
    {
        Ta.ResetToBeginning();
        Ta.PlayForward();

        yield return new WaitForSeconds(delayTime);
        Root.SetActive(false);
    }

    public void Quit()
    {
        StartCoroutine("delayForDisable");
    }
}
