/*
 * Deactivates its GameObject delayTime seconds after each enable. Deactivation stops the
 * coroutine, so every new enable starts a fresh wait.
 */
using UnityEngine;
using System.Collections;

public class selfdisable : MonoBehaviour {
    public float delayTime;
    void  OnEnable()
    {
        StartCoroutine("WaitForDisable");
    }

     IEnumerator WaitForDisable()
    {
        
        yield return new WaitForSeconds(delayTime);
        gameObject.SetActive(false);
        
    }
}
