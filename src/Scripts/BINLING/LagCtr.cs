/*
 * Moves the robot back and forth between two portal points and blows it up 2.5 seconds after
 * Start, or at once when the player touches its trigger. Portal eases the robot toward one point,
 * flips p_Dir on arrival and reschedules itself through StartPotroll after a random delay of 0.1
 * to 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class LagCtr : MonoBehaviour
{
    public GameObject Bomb;
    public GameObject RobotObj;

    public GameObject[] portalPt;
    int p_Dir = 1;
	// Use this for initialization
	void Start () {	
        Invoke("ShowBom",2.5F);
        StartPotroll();
	}

    public void ShowBom()
    {
        Bomb.transform.localPosition = RobotObj.transform.localPosition;
        Bomb.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect);
        RobotObj.SetActive(false);
        Invoke("IDestory", 1);
    }

    void IDestory()
    {
        Destroy(gameObject, 0.1F);
    }


     void StartPotroll()
    {
        StartCoroutine("Portal");
    }

     IEnumerator Portal()
    {
        int L_Dir = 1;
        // A p_Dir of 1 targets portalPt[1] and a p_Dir of -1 targets portalPt[0], so portalPt
        // needs at least two entries.
        if (p_Dir == 1)
        {
            L_Dir = 1;
        }
        else
        {
            L_Dir = 0;
        }
        float Dis = Vector3.Distance(RobotObj.transform.position, portalPt[L_Dir].transform.position);
        while (Dis > 0.1F)
        {
            // Each frame covers a fraction of the remaining gap, about deltaTime times 4, so the
            // robot slows near the point; the loop ends once it is within 0.1 units.
            RobotObj.transform.localPosition = Vector3.Lerp(RobotObj.transform.localPosition, portalPt[L_Dir].transform.localPosition, Time.deltaTime * 4.0F);
            Dis = Vector3.Distance(RobotObj.transform.position,portalPt[L_Dir].transform.position);
            yield return 1;
        }
        p_Dir *= -1;
        Invoke("StartPotroll", Random.Range(0.1F,0.3F));
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer)
        {
            // Cancelling the timed call stops the 2.5-second ShowBom from running a second time
            // after this contact-triggered explosion.
            CancelInvoke("ShowBom");
            ShowBom();
        }
    }
}
