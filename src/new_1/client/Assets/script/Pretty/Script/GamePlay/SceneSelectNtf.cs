/*
 * Shows a notice panel that pauses play when opened in game, and on Quit fades it, hands play back
 * and hides it after delayTime. isOpen makes a second Quit do nothing, and ShowNtf cancels a
 * pending hide, so an early reopen keeps the panel up.
 */
using UnityEngine;
using System.Collections;

public class SceneSelectNtf : MonoBehaviour {

    [SerializeField]
    float delayTime;
    [SerializeField]
    GameObject Root;
    [SerializeField]
    TweenAlpha Ta;
    [SerializeField]
    GameObject Mask;

    public static SceneSelectNtf Instance;
    void Awake()
    {
        Instance = this;
    }

    private bool isOpen=false;
    private float currentTimeScale;

    public void ShowNtf(bool isInGame = false)
    {
        currentTimeScale = Time.timeScale;

        if (isInGame)
        {
            GameManger._CurrentGameState = GameState.GamePause;
            // Set to 0.0001 rather than 0, so scaled time still creeps forward.
            Time.timeScale = 0.0001f;
        }
        isOpen = true;
        Root.SetActive(true);
        StopAllCoroutines();
        Ta.ResetToBeginning();
    }

    private IEnumerator delayForDisable()
    {
        Debug.LogError("aaaaaaaasdfasdfasdfasdf");
        Ta.ResetToBeginning();
        Ta.PlayForward();

        // With the FastPet root hidden, the game is set running, then paused with time scale 0 and
        // resumed through LocalPauseCtr.Continue; while it is shown, state and time scale stay as
        // they are.
        if (!FastPet.Instance.mRoot.activeSelf)
        {
            GameManger._CurrentGameState = GameState.GameRunning;
            Time.timeScale = GameManger.Instance.TimeScale;
        }
        Debug.LogError("时间按主语" + GameManger.Instance.TimeScale + "枚举：" + GameManger._CurrentGameState);

        if (GameManger._CurrentGameState==GameState.GameRunning||GameManger._CurrentGameState==GameState.GamePause)
        {
            if (!FastPet.Instance.mRoot.activeSelf)
            {
                Time.timeScale = 0f;
                Debug.LogError("TimeScale =================" + Time.timeScale);
                //还原游戏
                GameManger._CurrentGameState = GameState.GamePause;
                LocalPauseCtr.Instance.Continue();
                Debug.LogError("TimeScale =================" + Time.timeScale);
            }
           
        }
        

        // WaitForSeconds counts scaled time, so the panel hides only once the time scale is above
        // zero again.
        yield return new WaitForSeconds(delayTime);
        Root.SetActive(false);
    }

    public void Quit()
    {
        if (isOpen)
        {
            StartCoroutine("delayForDisable");
            isOpen = false;
        }
    }
}
