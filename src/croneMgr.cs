/*
 * Moves the object in local space along TranslateDir, scaled by Speed; Start sets Speed to 100.
 */
using UnityEngine;

public class croneMgr : MonoBehaviour
{
    public float Speed;
    public Vector3 TranslateDir = Vector3.zero;
    void Start()
    {
        Speed = 100;
    }
    void Update()
    {
        // TranslateDir is not normalized, so its length also scales the speed.
        transform.Translate(TranslateDir * Time.deltaTime * Speed);
    }
}
