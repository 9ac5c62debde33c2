/**
 * AnimDelay.cs  
 * 描述：僵尸动画延迟
 */


using UnityEngine;
using System.Collections;

/// <summary>
/// Animates a zombie with its Animation component. On enable it may swap in a random skin material.
/// If NeedDelayToShow is set, it plays the affect clip and starts DelayAnim. DelayAnim waits for
/// the jump clip's length scaled by time scale, turns the shadow back on, and then loops forever.
/// Each pass switches between the two affect clips at a random speed, sometimes adds a head turn,
/// and stops once the CG-mode fail or success screen appears. DidZJump and JumpToAdd restart the
/// jump. WaitForJumpEnd lifts the box collider and hides the shadow until the jump clip has had
/// time to finish.
/// </summary>
public class AnimDelay : MonoBehaviour
{
    public Animation Anim;
    public AnimationClip AffectAnimClip;
    public AnimationClip AffectAnimClip1;
    public AnimationClip TurnHeadL;
    public AnimationClip TurnHeadR;
    public AnimationClip JumpAnimClip;
    public Material MaterialOnFire;
    public GameObject yunEff;
    public Material[] RandomMaterial;
    public bool NeedRandomMaterial;
    public SkinnedMeshRenderer SkinRender;
    public Vector2 RandomRange = new Vector2(0f, 0f);

    [SerializeField]
    private bool NeedDelayToShow;
    [SerializeField]
    private int MssageId;
    [SerializeField]
    private MeshRenderer ShadowRender;
    /// <summary>
    /// Holds the affect clip that played last: 1 means AffectAnimClip and 2 means AffectAnimClip1.
    /// When DelayAnim switches clips, it first re-queues the previous clip for 0.1 s before fading
    /// to the new one.
    /// </summary>
    private int LastAnim = 1;

    public void ShowYunEff()
    {
        yunEff.SetActive(true);
    }
    public void HideYunEff()
    {
        yunEff.SetActive(false);
    }
    void OnEnable()
    {
        if (NeedRandomMaterial)
        {
            // The integer Range excludes its maximum, so an index of 0 keeps the current material.
            // For example, with 3 materials only a roll of 1 or 2 changes the skin.
            int randomSkin = Random.Range(0, RandomMaterial.Length);
            if (randomSkin != 0)
            {
                SkinRender.material = RandomMaterial[randomSkin];
            }

        }
        if (NeedDelayToShow)
        {
            Anim.Play(AffectAnimClip.name);
            Anim[AffectAnimClip.name].speed = 1f;
            // The coroutine is started by name so that StopCoroutine("DelayAnim") in ShowAgain and
            // JumpToAdd can stop it.
            StartCoroutine("DelayAnim");
        }

    }
    void Update()
    {

    }
    public void ShowAgain()
    {
        this.StopCoroutine("DelayAnim");
        // With the flag set, the next OnEnable replays the affect clip and restarts DelayAnim.
        this.NeedDelayToShow = true;
        MssageId = 1;//正常显示
    }
    Vector3 temp = Vector3.zero;
    public void DidZJump()
    {
        if (!this.gameObject.GetComponent<ZombieDie>().ZombieDead)
        {
            Debug.LogError("Jump Zombie---------------------");
            // WaitForJumpEnd turns the shadow off for the length of a jump, so a disabled shadow
            // skips the restart. StopAllCoroutines also ends DelayAnim's idle loop.
            if (ShadowRender.enabled)
            {
                this.StopAllCoroutines();
                StartCoroutine("WaitForJumpEnd");
            }
        }
    }

    IEnumerator WaitForJumpEnd()
    {
        gameObject.SetActive(true);
        Anim.PlayQueued("JumpForInfect", QueueMode.PlayNow, PlayMode.StopAll);
        Anim[JumpAnimClip.name].speed = 1f;
        // Queued with CompleteOthers, so the affect clip starts only after the jump clip that was
        // started just before it has finished.
        this.Anim.PlayQueued(AffectAnimClip.name, QueueMode.CompleteOthers, PlayMode.StopAll);
        NeedDelayToShow = true;
        ShadowRender.enabled = false;
        // The collider center is raised to y 1.8 while airborne and put back to 0.45 once the wait
        // ends.
        temp = gameObject.GetComponent<BoxCollider>().center;
        temp.y = 1.8f;
        gameObject.GetComponent<BoxCollider>().center = temp;
        float factor = Time.timeScale;
        // A time scale near zero is replaced by 1 to avoid dividing by zero. For example, a 1.2 s
        // clip at time scale 2 waits 0.6 s.
        if (Mathf.Abs(Time.timeScale) < 0.01f)
            factor = 1;
        yield return new WaitForSeconds(Anim[JumpAnimClip.name].length / factor);
        temp.y = 0.45f;
        gameObject.GetComponent<BoxCollider>().center = temp;
        ShadowRender.enabled = true;
        yield return new WaitForSeconds(1f);
    }
    public void JumpToAdd()
    {
        // Activating the parent does not make this object active. If it stays inactive, the check
        // below skips the coroutine, and the NeedDelayToShow flag makes OnEnable start it later.
        transform.parent.gameObject.SetActive(true);
        MssageId = 2;
        StopCoroutine("DelayAnim");
        Anim.Play("JumpForInfect");
        // This speed matches the 0.8 factor in DelayAnim. For example, a 2 s jump clip at time
        // scale 1 gives a wait of 2 / 0.8 = 2.5 s.
        Anim[JumpAnimClip.name].speed = 0.8f;
        this.NeedDelayToShow = true;
        if (this.gameObject && this.gameObject.activeSelf)
            StartCoroutine("DelayAnim");
    }

    public void SetOnFire()
    {
        // The red tint goes on a newly instantiated material, which is then assigned back to the
        // renderer.
        Material tempMaterial = Instantiate(SkinRender.renderer.material) as Material;
        tempMaterial.color = Color.red;
        SkinRender.renderer.material = tempMaterial;
    }

    IEnumerator DelayAnim()
    {
        float factor = Time.timeScale*0.8f;
        if (Mathf.Abs(Time.timeScale) < 0.01f)
        {
            factor = 0.8f;
        }
        yield return new WaitForSeconds(Anim[JumpAnimClip.name].length / factor);
        ShadowRender.enabled = true;
        // The roll gives 1 or 2: 2 picks AffectAnimClip and 1 picks AffectAnimClip1. With delay in
        // [-0.5, 0.5), the speed ranges from 0.5 to 1.5.
        int randomRunNo = Random.Range(1, 3);
        float delay = Random.Range(-0.5f, 0.5f);
        if ((randomRunNo % 2) == 0)
        {
            Anim.CrossFadeQueued(AffectAnimClip.name, 0.3f, QueueMode.PlayNow, PlayMode.StopSameLayer);
            Anim[AffectAnimClip.name].speed = 1f + delay;
        }
        else
        {
            Anim.CrossFadeQueued(AffectAnimClip1.name, 0.3f, QueueMode.PlayNow, PlayMode.StopSameLayer);
            Anim[AffectAnimClip1.name].speed = 1f + delay;
        }
        // The loop ends only through the yield break below or when the coroutine is stopped from
        // outside.
        while (true)
        {
            if (MainMenu.Instance._CurrentModel == GameMode.CG)
            {
                if (ChuangGuanOver.Instance.FailedRoot.activeSelf || ChuangGuanOver.Instance.SuccessRoot.activeSelf)
                {
                    Anim.Stop();
                    PlayerManager.Instance.CurrentPlayerinfo.anim.Stop();
                    yield break;
                }
            }

            int randomRunNo2 = Random.Range(1, 3);
            float delay2 = Random.Range(-0.5f, 0.5f);
            // The roll gives 0, 1 or 2: 1 turns the head left, 2 turns it right, and each waits
            // for its clip's length with a smile sound. 0 skips the head turn.
            int TurnHeadChance = Random.RandomRange(0, 3);
            if (TurnHeadChance == 1)
            {
                Anim.CrossFadeQueued(TurnHeadL.name, 0.1f, QueueMode.PlayNow, PlayMode.StopSameLayer);
                SoundManager.Instance.PlayOneShot(EffectMusicType.Smile, 0);
                yield return new WaitForSeconds(TurnHeadL.length);
            }
            else if (TurnHeadChance == 2)
            {
                Anim.CrossFadeQueued(TurnHeadR.name, 0.1f, QueueMode.PlayNow, PlayMode.StopSameLayer);
                SoundManager.Instance.PlayOneShot(EffectMusicType.Smile, 0);
                yield return new WaitForSeconds(TurnHeadR.length);
            }
            
            if ((randomRunNo2 % 2) == 0)
            {
                if (LastAnim == 2)
                {
                    Anim.CrossFadeQueued(AffectAnimClip1.name, 0.1f, QueueMode.PlayNow, PlayMode.StopSameLayer);
                    yield return new WaitForSeconds(0.1f);
                }
                Anim.CrossFadeQueued(AffectAnimClip.name, 0.5f, QueueMode.PlayNow, PlayMode.StopSameLayer);
                Anim[AffectAnimClip.name].speed =  1f + delay2;
                LastAnim = 1;
            }
            else
            {
                if (LastAnim == 1)
                {
                    Anim.CrossFadeQueued(AffectAnimClip.name, 0.1f, QueueMode.PlayNow, PlayMode.StopSameLayer);
                    yield return new WaitForSeconds(0.1f);
                }
                Anim.CrossFadeQueued(AffectAnimClip1.name, 0.5f, QueueMode.PlayNow, PlayMode.StopSameLayer);
                Anim[AffectAnimClip1.name].speed =  1f + delay2;
                LastAnim = 2;
            }
            // RandomDelay is 2 or 3, so each pass waits 4 or 5 seconds before choosing again.
            int RandomDelay = Random.Range(2, 4);

            yield return new WaitForSeconds((2+RandomDelay));
        }
    }
}
