using UnityEngine;

//rolls its object toward the runner once its trigger enables it
public class PropertyMove : MonoBehaviour
{
    void Awake()
    {
        enabled = false;
    }

    void Update()
    {
        if (GameManger._CurrentGameState == GameState.GameRunning)
            transform.Translate(-PlayerManager.Instance.transform.forward * 30 * Time.deltaTime, Space.World);
    }
}
