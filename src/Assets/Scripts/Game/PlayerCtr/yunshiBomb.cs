/*
 * ShowBomb plays the landing sound, shows the explosion, hides the hint, and half a second later a
 * coroutine hides weiyan.
 */
using UnityEngine;
using System.Collections;

public class yunshiBomb : MonoBehaviour {
    [SerializeField]
    GameObject yunshiBombObj;

    [SerializeField]
    GameObject HintObj;

    public GameObject weiyan;

    public void ShowBomb()
    {
        SoundManager.Instance.PlayOneShot(EffectMusicType.land, 0);
        yunshiBombObj.SetActive(true);
        HintObj.SetActive(false);
        StartCoroutine("DelayToDisactive");
    }

    IEnumerator DelayToDisactive()
    {
        yield return new WaitForSeconds(0.5f);
        weiyan.SetActive(false);
    }
}
