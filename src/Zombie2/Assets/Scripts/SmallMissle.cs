/*
 * On each enable, flags the attached Missile as small and runs a one-second scatter. The object
 * drifts in a random direction, and that direction is re-rolled every 0.5 s. It then sends
 * messages that set its animation name, call DisAbleFall, and call StartFly with the current
 * player's transform. Its local rotation is zeroed before StartFly is sent.
 */
using UnityEngine;
using System.Collections;

public class SmallMissle : MonoBehaviour {
    Vector3 Dir = Vector3.zero;
    void Start()
    {
       
    }
    void OnEnable()
    {
        StartAnim();
    }

    public void StartAnim()
    {
        gameObject.GetComponent<Missile>().IsSmallMissle = true;
        StartCoroutine("FireAnim");
    }
    public void GetRandomDir()
    {
        // Each axis is uniform in [-1, 1], so the sum is not normalized and its length ranges from
        // 0 up to about 1.73. The Invoke at the end reschedules this method every 0.5 s.
        Vector3 Up = (Vector3.up * Random.Range(-1.0f, 1.0f)) ;
        Vector3 fo = (Vector3.forward * Random.Range(-1.0f, 1.0f)) ;
        Vector3 lr = (Vector3.right * Random.Range(-1.0f, 1.0f));
        Vector3 ss = Up + fo + lr;
        Dir = ss;
        Invoke("GetRandomDir", 0.5f);
    }
    IEnumerator FireAnim()
    {
        
        float fetime = 0;
        GetRandomDir();
        while (fetime < 1.0f)
        {
            // Integer Random.Range(5, 10) gives a speed of 5 to 9, drawn again every frame.
            transform.Translate(Dir * Time.deltaTime * Random.Range(5, 10));
            fetime += Time.deltaTime;
            yield return 1;
        }
        
        gameObject.SendMessage("SetAnimName", "1");
        gameObject.SendMessage("DisAbleFall");
        transform.localEulerAngles = Vector3.zero;

        gameObject.SendMessage("StartFly", PlayerManager.Instance.CurrentPlayerinfo.transform);
    
        
    }
}
