/*
 * Pauses the race unless the tutorial is running, map 1-1 is being played just after the tutorial,
 * or the game isn't running. Pausing shows the pause UI, sets the paused state and nearly stops
 * time.
 */
using UnityEngine;

public class UIRT : MonoBehaviour
{
    public static UIRT Instance;
    public bool IsPauseUI = false;

    private void Awake() { Instance = this; }

    public void PauseGame()
    {
        if (TutorialMgr.Instance.IsTutorial || (SPPrefs.GetInt("AfterTutorial", 0) == 1 && MiniMapSelect.Instance.CurrentKeyCgNum == "1-1"))
        {
            return;
        }
        if (GameManger._CurrentGameState != GameState.GameRunning)
        {
            return;
        }

        LocalPauseCtr.Instance.ShowPauseUI();
        GameManger._CurrentGameState = GameState.GamePause;
        IsPauseUI = true;
        Time.timeScale = 0.0001f;

        // The audio listener is muted only when the music setting, which defaults to 1, is on.
        if (SPPrefs.GetInt("MusicOn", 1) == 1)
        {
            BossMgr.Instance.MainAudioListener.enabled = false;
        }
    }
}
