using UnityEngine;

// The finish line NpcLoadMgrMD lays (TutorialMgr.TtZhongdianObj): a stage's end is reached, or the tutorial's run is over.
public class TutorialZhongdian : MonoBehaviour
{
    bool HasEntered = false;
    void OnEnable()
    {
        HasEntered = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer && !HasEntered)
        {
            HasEntered = true;
            ChallengeTaskMgr.HasToTheEnd = true;
            if (MainMenu.Instance._CurrentModel == GameMode.CG)
            {
                GameOver.Instance.ShowGameOverUI();
            }
            else
            {
                TutorialMgr.Instance.StartCoroutine("DelayShowTutorialFinished");
            }
        }
    }
}
