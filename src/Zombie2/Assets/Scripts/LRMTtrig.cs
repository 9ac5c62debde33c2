/*
 * Completes a directional tutorial step when the player enters this trigger. It restores forward
 * speed to 70, hides both hint UIs and the tutorial text, then shows a finish message 1.5 s later.
 * The message depends on whether the paired HintTrigger was entered first. Entered blocks repeat
 * entries and is cleared each time the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class LRMTtrig : MonoBehaviour
{
    public bool Entered = false;
    public HintTrigger Ht;
    string HintStr;

    void OnEnable()
    {
        Entered = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer
            && !Entered)
        {
            Entered = true;
            if (!Ht.hasEntered)
            {
                HintStr = "太棒了!您都是无师自通了!";
            }
            else
            {
                HintStr = "恭喜您完成!让我们开始下一步教程!";
            }
           
            PlayerCtr.Instance.ForwardSpeed = 70;
            BLLMove.Instance.HideHint();
            HPAndRMove.Instance.HideHint();
            TutorialMgr.Instance.HideText();
            StartCoroutine("ShowFinished");
        }
    }
    IEnumerator ShowFinished()
    {
        yield return new WaitForSeconds(1.5f);
        TutorialMgr.Instance.ShowText(HintStr,false);
    }
}
