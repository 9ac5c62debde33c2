/*
 * Drives a zombie that runs at a target and explodes on the robot boss. StartAction starts two
 * coroutines. RollAction turns toward the target and moves forward every frame. ZombieAnimation
 * plays the jump, run and look clips while raising Speed from 15 to 60. Once within
 * ExporThreshold, Expor hits the robot through RobotMgr.Instance.Attacked, shows the blast and
 * destroys the zombie. Update blows the zombie up early if the robot is gone.
 */
using UnityEngine;
using System.Collections;
public class ZombieBomb : MonoBehaviour
{
    [SerializeField]
    Animation Anim;
    [SerializeField]
    int Speed;
    [SerializeField]
    Transform TestTarget;
    [SerializeField]
    GameObject ZombieRender;
    [SerializeField]
    GameObject BombEff;
    [SerializeField]
    GameObject BombObj;
    [SerializeField]
    GameObject QiziObj;

    /// <summary>
    /// Keeps Update from repeating the early explosion on later frames.
    /// </summary>
    bool Destroyed = false;

    [SerializeField]
    int ExporThreshold =100;
    public void StartAction(Transform Ts)
    {
        RollToTarget(Ts);
    }
    void Update()
    {
        // Unity's null comparison is also true once the robot object has been destroyed.
        if (RobotMgr.Instance == null)
        {
            if (!Destroyed)
            {
                QiziObj.SetActive(false);
                Destroyed = true;
                StopAllCoroutines();
                BombObj.SetActive(false);
                BombEff.SetActive(true);
                CameraShake.Instance.StartShake(2f);

                SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect, 0);
                ZombieRender.SetActive(false);
                Destroy(gameObject, 1f);

            }
        }

    }
    void ShowExpor()
    {
        // Stops RollAction and ZombieAnimation, so the zombie stops steering and RotateToTarget
        // cannot trigger Expor again.
        StopAllCoroutines();
        StartCoroutine("Expor");
    }
    IEnumerator Expor()
    {
        Anim.Play("JumpForInfect");
        // The hit lands halfway through the jump clip.
        yield return new WaitForSeconds(Anim["JumpForInfect"].length / 2);
        RobotMgr.Instance.Attacked();
        BombObj.SetActive(false);
        BombEff.SetActive(true);
        RobotMgr.Instance.OnFireEff.SetActive(true);
        CameraShake.Instance.StartShake(2f);
        QiziObj.SetActive(false);
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect, 0);
        yield return new WaitForSeconds(0.5f);
        ZombieRender.SetActive(false);
        yield return new WaitForSeconds(1f);
        // The zombie disappears 0.5 s after the hit and is destroyed 1 s plus 1 s later.
        Destroy(gameObject, 1f);
    }
    void RollToTarget(Transform target)
    {
        StopAllCoroutines();
        StartCoroutine("RollAction", target);
        StartCoroutine("ZombieAnimation");
    }
    IEnumerator ZombieAnimation()
    {
        Anim["JumpForInfect"].speed = 1f;
        // Speed stays at 15 through the jump and the first seconds of running.
        Speed = 15;
        Anim.Play("JumpForInfect");
        yield return new WaitForSeconds(Anim["JumpForInfect"].length);
        Anim.CrossFade("Run2");
        Anim["Run2"].speed = 1.5f;
        yield return new WaitForSeconds(1f);
        int start = 10;
        // Integer Random.Range(0, 2) gives 0 or 1, so exactly one look-around branch runs.
        int Id = Random.Range(0, 2);
        if (Id == 0)
        {
            Anim.CrossFadeQueued("RightLookRun", 0.3f, QueueMode.PlayNow);
            yield return new WaitForSeconds(0.5f);
            Anim.CrossFade("Run2");
            Anim["Run2"].speed = 2f;
        }
        else if (Id == 1)
        {
            Anim.CrossFadeQueued("LeftLookRun", 0.3f, QueueMode.PlayNow);
            yield return new WaitForSeconds(0.5f);
            Anim.CrossFade("Run2");
            Anim["Run2"].speed = 2f;
        }
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombZombie, 0);
        // Yielding any non-null value waits one frame, so Speed goes 15, 20, …, 60 over 10 frames.
        while (start < 60)
        {
            yield return 50;
            start += 5;
            Speed = start;
        }
        Speed = 60;
    }
    IEnumerator RollAction(Transform target)
    {
        while (true)
        {
            yield return 1;
            RotateToTarget(target);
            MoveTo();
        }
    }

    float getDis(Transform target)
    {
        return Vector3.Distance(target.position, transform.position);
    }
    void RotateToTarget(Transform target)
    {
        // Distance is measured in world units, with a default threshold of 100.
        if (getDis(target) < ExporThreshold)
        {
            ShowExpor();
            return;
        }
        Vector3 angles = transform.eulerAngles;
        transform.LookAt(target);
        float extraAngle = transform.eulerAngles.y;
        // Turns at most 100 degrees per second toward the target, which is about 1.7 degrees per
        // frame at 60 fps.
        float Seed = Time.deltaTime * 100;
        float targetAngle = Mathf.MoveTowardsAngle(angles.y, extraAngle, Seed);
        // Keeps only yaw, so the zombie never tilts toward a higher or lower target.
        transform.eulerAngles = new Vector3(0, targetAngle, 0);
    }
    void MoveTo()
    {
        float extra = Time.deltaTime * Speed;
        // Translate uses local space by default, so this moves along the zombie's own forward
        // axis.
        transform.Translate(new Vector3(0, 0, 1) * extra);
    }
}
