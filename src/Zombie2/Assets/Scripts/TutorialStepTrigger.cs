/*
 * Advances the tutorial by calling TutorialMgr.NextStep the first time the player enters. The
 * guard is reset on each enable, so a reused trigger works again.
 */
using UnityEngine;

public class TutorialStepTrigger : MonoBehaviour {
    bool HasCreateRoad = false;
    void OnEnable()
    {
        HasCreateRoad = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer)
        {
            if (!HasCreateRoad)
            {
                HasCreateRoad = true;
                TutorialMgr.Instance.NextStep();
            }
        }
    }
}
