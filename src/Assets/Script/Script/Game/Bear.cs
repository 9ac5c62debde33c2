/*
 * A reward bear that runs ahead in the player's facing direction and, when touched, pops up,
 * grants a random reward and shrinks away. OnEnable picks the reward before Start, Start speeds up
 * the move animation and schedules a slowdown from 80 to 60 units/s after 5 s, and a trigger hit
 * starts TransAnim, which reports to BearCnt and BearMgr and then destroys the bear.
 */
using UnityEngine;
using System.Collections;

public class Bear : MonoBehaviour
{
    public Animation anim;
    private bool NeedSlowDown;
    private bool Locked;
    public GameObject Gold;
    public GameObject Gems;
    public BearType L_Type = BearType.Health;

    void Start()
    {
        anim["move"].speed = 3f;
        NeedSlowDown = false;
        Locked = false;
        Invoke("SlowDown", 5f);
    }

    //随机决定小熊带的奖励
    void OnEnable()
    {
        // The integer Random.Range yields 1–99, and each remainder 0, 1 and 2 occurs 33 times, so
        // the three rewards are equally likely.
        int RewardIndex = Random.Range(1, 100) % 3;
        if (RewardIndex == 0)
        {
            L_Type = BearType.Health;
            Gold.SetActive(false);
            Gems.SetActive(false);
        }
        else if (RewardIndex == 1)
        {
            L_Type = BearType.Gold;
            Gold.SetActive(true);
            Gems.SetActive(false);
        }
        else
        {
            L_Type = BearType.Gems;
            Gold.SetActive(false);
            Gems.SetActive(true);
        }
    }

    void SlowDown()
    {
        NeedSlowDown = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            if (!Locked)
            {
                Locked = true;
                StartDispear();
            }
        }
    }

    public void StartDispear()
    {
        StopCoroutine("TransAnim");
        StartCoroutine("TransAnim");
    }

    //小熊被碰到后弹起、发奖励、缩小消失
    IEnumerator TransAnim()
    {
        // Counted once per TransAnim start; Locked keeps repeated trigger contacts from restarting
        // it.
        BearCnt.Instance.AddBearcnt();
        float _start = 0f;
        float Scale = 1.5f;
        // The bear jumps to scale 1.5 × 6 = 9 and 5 units up before shrinking.
        transform.localScale = Scale * Vector3.one * 6f;
        anim.enabled = false;
        transform.localPosition += Vector3.up * 5f;
        yield return new WaitForSeconds(0.2f);
        BearMgr.Instance.ShowBearRewardEff(L_Type);
        while (_start < 1f)
        {
            _start += Time.deltaTime;
            // Each frame moves Scale a fraction 10·dt toward zero; at 60 fps that is about ×0.83
            // per frame, so after one second it is near zero.
            Scale = Mathf.Lerp(Scale, 0f, Time.deltaTime * 10f);
            transform.localScale = Scale * Vector3.one * 6f;
            yield return 1;
        }
        yield return 1;
        Destroy(gameObject);
    }

    void Update()
    {
        transform.forward = PlayerManager.Instance.transform.forward;
        float Speed = NeedSlowDown ? 60f : 80f;
        transform.Translate(transform.forward * Speed * Time.deltaTime, Space.World);
    }
}
