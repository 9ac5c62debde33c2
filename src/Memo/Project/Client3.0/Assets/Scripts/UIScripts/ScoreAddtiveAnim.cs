/*
 * Shows a "+N" score bonus label with a scale tween and hides it again one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreAddtiveAnim : MonoBehaviour {
    public static ScoreAddtiveAnim Instance;
    public TweenScale TwRoot;
    [HideInInspector]
    public bool Active = false;
    public UILabel AddtiveScore;
    EventDelegate Evt = new EventDelegate();
    private void Awake()
    {
        Instance = this;
    }
    public void ShowScoreBonusAnim(int AddScore)
    {
        AddtiveScore.text = "+" + AddScore.ToString();
        TwRoot.ResetToBeginning();
        TwRoot.gameObject.SetActive(true);
        TwRoot.onFinished.Clear();
        TwRoot.PlayForward();
        Active = true;
        // Unity cannot start a coroutine on an inactive object; in that case the label stays up
        // and Active stays true.
        if (gameObject.activeSelf)
            StartCoroutine("WaitForShow");
    }
    IEnumerator WaitForShow()
    {
        yield return new WaitForSeconds(1);
        Disactivethis();
    }
    void Disactivethis()
    {
        // A second call within that second starts another wait. Whichever wait finishes first
        // hides the root and cancels the rest.
        StopAllCoroutines();
        TwRoot.gameObject.SetActive(false);
        Active = false;
    }

}
