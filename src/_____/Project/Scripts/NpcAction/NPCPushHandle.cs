using UnityEngine;

//the object a ruffian pushes: slides toward the runner once enabled
public class NPCPushHandle : MonoBehaviour
{
    void Awake()
    {
        enabled = false;
    }

    void Update()
    {
        if (GameManger._CurrentGameState == GameState.GameRunning)
            transform.Translate(-PlayerManager.Instance.transform.forward * 20 * Time.deltaTime, Space.World);
    }
}
