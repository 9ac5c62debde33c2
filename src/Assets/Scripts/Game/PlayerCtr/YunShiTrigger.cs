/*
 * Starts a falling-rock sequence the first time the player or a zombie enters this trigger. It
 * shows the hint and the falling object, then plays the yunshifall clip at a rate that depends on
 * forward speed. isEnter, cleared in OnEnable, limits this to once per activation.
 */
using UnityEngine;
using System.Collections;

/*
 *  自动触发云时脚本
 */
public class YunShiTrigger : MonoBehaviour {

    bool isEnter;
    [SerializeField]
    GameObject yunshiDownFall; 
    [SerializeField]
    Animation anima;
    [SerializeField]
    GameObject yunshiBomb;

    [SerializeField]
    GameObject HintObj;


    void OnEnable()
    {
        isEnter = false;
    }


    void OnTriggerEnter(Collider other)
    {
        if (isEnter == false)
        {
            if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
            {
                isEnter = true;
                HintObj.SetActive(true);
                yunshiDownFall.SetActive(true);
                anima.Play("yunshifall");
                // At 200 or more the clip plays at rate 1. Below that the rate is 2 * ForwardSpeed
                // / 70, so 35 gives 1 and 70 gives 2.
                if (PlayerCtr.Instance.ForwardSpeed >= 200)
                {
                    anima["yunshifall"].speed = 1;
                }
                else
                {
                    anima["yunshifall"].speed = 2 * PlayerCtr.Instance.ForwardSpeed / 70;
                }
            }
        }
    }

    IEnumerator delayYunShiBombEffect(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        yunshiBomb.SetActive(true);
        HintObj.SetActive(false);
    }
}
