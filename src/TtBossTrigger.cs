/*
 * Shows the boss tutorial once, the first time the player or zombie enters this trigger during
 * active play.
 */
using UnityEngine;

public class TtBossTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (SPPrefs.GetInt("IsFirstTimeIn", 0) == 1)
            return;
        if (GameManger._CurrentGameState != GameState.GameRunning)
            return;
        if (other.gameObject.layer == GameLayer.PlayerLayer ||
            other.gameObject.layer == GameLayer.ZombieLayer)
        {
            {
                // The flag is saved before the tutorial is shown, so later entries return at the
                // first check.
                SPPrefs.SetInt("IsFirstTimeIn", 1);
                TutorialMgr.Instance.ShowBossTutorial();
                Debug.LogError("-----------------------------Show Boss!!!!");
            }
        }
    }
}
