/*
 * A tutorial trigger that reacts when the player enters. In directional mode it stops the player,
 * shows the tutorial text, then after 1 s shows a hint on one of two UI movers and 0.5 s later
 * activates the linked LRMTtrig. If the player already reached that LRMTtrig, it does nothing
 * further. Otherwise it sets forward speed to 0 or 70, shows HintText and may show one pointer. In
 * both modes the collider is then disabled.
 */
using UnityEngine;
using System.Collections;

public class HintTrigger : MonoBehaviour {
    public string HintText;
    public bool IsDir;
    public bool NeedSpeed0;
    public bool ShowArrow;
    /// <summary>
    /// Set on every player entry. LRMTtrig reads it to choose between its two completion messages.
    /// </summary>
    public bool hasEntered = false;
    public LRMTtrig LRT;
    public bool IsPower = false;
    public bool IsHk = false;
    public bool IsJump = false;
    public bool IsPet = false;
    /// <summary>
    /// 1 routes the directional hint through HPAndRMove. Any other value routes it through BLLMove.
    /// </summary>
    public int Dir = 1;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer)
        {
            hasEntered = true;
            if (IsDir)
            {
                // The player already finished the paired step before passing here, so no hint or
                // stop is shown. hasEntered has still been set above.
                if (LRT.Entered)
                {
                    return;
                }
                if (Dir == 1)
                {
                    TutorialMgr.Instance.ShowText();
                    PlayerCtr.Instance.ForwardSpeed = 0;
                    StartCoroutine("WaitForShowHintRM");
                }
                else
                {
                    TutorialMgr.Instance.ShowText();
                    PlayerCtr.Instance.ForwardSpeed = 0;
                    StartCoroutine("WaitForShowHintBL");
                }
            }
            else
            {
                if (NeedSpeed0)
                {
                    PlayerCtr.Instance.ForwardSpeed = 0;
                }
                else
                {
                    PlayerCtr.Instance.ForwardSpeed = 70;
                }
                TutorialMgr.Instance.ShowText(HintText,true);
                if (ShowArrow)
                {
                    // Only the first true flag, checked in the order IsPower, IsHk, IsJump, IsPet,
                    // chooses the pointer. If none is set, the generic tutorial arrow is used.
                    if (IsPower)
                    {
                        PowerUIMove.Instance.ShowTutorialPower();
                    }
                    else if (IsHk)
                    {
                        HPAndRMove.Instance.TtKHFinger.SetActive(true);
                    }
                    else if (IsJump)
                    {
                        HPAndRMove.Instance.JumpFinger.SetActive(true);
                        Debug.LogError("Shou Jump =======================");
                    }
                    else if (IsPet)
                    {
                        BLLMove.Instance.TtPetfinger.SetActive(true);
                    }
                    else
                    {
                        TutorialMgr.Instance.ShowArrow();
                    }
                }
            }

            // Disabling the collider stops any further OnTriggerEnter calls, so the hint fires
            // once unless something enables the collider again.
            gameObject.collider.enabled = false;
        }

    }
    /// <summary>
    /// Yielding a non-null value such as 1 waits one frame before the arrow is shown.
    /// </summary>
    IEnumerator WaitForShowArrow()
    {
        yield return 1;
        TutorialMgr.Instance.ShowArrow();
    }
    /// <summary>
    /// Waits 1 s before the hint, then 0.5 s more before activating LRMTtrig. If that object was
    /// inactive, activating it runs its OnEnable, which clears Entered.
    /// </summary>
    IEnumerator WaitForShowHintRM()
    {
        yield return new WaitForSeconds(1);
        HPAndRMove.Instance.ShowHint();
        yield return new WaitForSeconds(0.5f);
        LRT.gameObject.SetActive(true);
    }
    IEnumerator WaitForShowHintBL()
    {
        yield return new WaitForSeconds(1);
        BLLMove.Instance.ShowHint();
        yield return new WaitForSeconds(0.5f);
        LRT.gameObject.SetActive(true);
    }
}
