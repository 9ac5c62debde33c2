/*
 * Runs the throwing-star skill. On enable it stops other active abilities, spawns a smoke effect
 * and starts a coroutine. That coroutine hides the zombie followers, swaps the player's props and,
 * until a distance scaled by the tool bonus is covered, fires projectiles through a second
 * coroutine that cycles three attack patterns. The first three attacks also start a short slow
 * motion that changes the global time scale, so the exit paths put back the remembered scale.
 * Jump, Roll, RandomRun and RandomOcurr only queue animations. ForceStop ends the skill early,
 * resets the player's props and height, and hands off to a coroutine that reshows the followers
 * and drains the cooldown bar.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Calculate the feibiao skill property ,attach to the player 
/// </summary>
public class Feibiao : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned for each thrown projectile.
    /// </summary>
    [SerializeField]
    private GameObject FiebiaoObj;
    private bool EnterBossPause;
    /// <summary>
    /// Base distance the skill lasts before the ToolsAddtive bonus is applied.
    /// </summary>
    [SerializeField]
    private float SkillDis = 800;
    /// <summary>
    /// True while a slow-motion coroutine has the time scale lowered.
    /// </summary>
    public bool mSlowAnim = false;
    /// <summary>
    /// Time scale from before the slow motion, put back when the skill stops in the middle of one.
    /// </summary>
    private float mSlowStart = 1f;
    private void OnEnable()
    {
        //Reset Ai Parameter.
        if (AIMgr.Instance.FastRun.enabled)
        {
            AIMgr.Instance.FastRun.gameObject.GetComponent<FastRun>().ForceStop();
        }
        if (AIMgr.Instance.MultiBodyAI.enabled)
        {
            AIMgr.Instance.MultiBodyAI.gameObject.GetComponent<MultiBody>().ForceStop();
        }
        if (AIMgr.Instance.PoliceEnergeAI.enabled)
        {
            AIMgr.Instance.PoliceEnergeAI.gameObject.GetComponent<PoliceVariation>().ForceStop();
        }
        if (AIMgr.Instance.AXMEnergeAI.enabled)
        {
            AIMgr.Instance.AXMEnergeAI.gameObject.GetComponent<Zhaohuan>().ForceStop();
        }
        if (AIMgr.Instance.STEnergeAI.enabled)
        {
            AIMgr.Instance.STEnergeAI.gameObject.GetComponent<FlyLc>().ForceStop();
        }
        if (AIMgr.Instance.QingEnergeAI.enabled)
        {
            AIMgr.Instance.QingEnergeAI.gameObject.GetComponent<qingWL>().ForceStop();
        }
        if (AIMgr.Instance.GuiEnergeAI.enabled)
        {
            AIMgr.Instance.GuiEnergeAI.gameObject.GetComponent<TurtleZH>().ForceStop();
        }
        if (AIMgr.Instance.FastFowardAI.enabled)
        {
            AIMgr.Instance.FastFowardAI.gameObject.GetComponent<FastFoward>().ForceStop();
        }

        EnterBossPause = false;

        // The smoke clone is parented to the player 0.5 units up and is not kept in a field.
        GameObject smook = Instantiate(AIMgr.Instance.FeibiaoEff) as GameObject;
        smook.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
        smook.transform.localPosition = Vector3.up * 0.5f;

        SoundManager.Instance.PlayOneShot(EffectMusicType.Smook);

        // If FastRun is still enabled after the stops above, it is reset by message and then
        // disabled.
        if (AIMgr.Instance.FastRun.enabled)
        {
            AIMgr.Instance.FastRun.SendMessage("ResetValue");
            AIMgr.Instance.FastRun.enabled = false;
        }
        mSlowAnim = false;

        StartCoroutine("feibiaojinengtimeCnt");

    }
    //Calculate skill time.
    private IEnumerator feibiaojinengtimeCnt()
    {
        // When followers were hidden, waits 0.6 s before the skill visuals switch.
        if (PlayerManager.Instance.HideZombieFallow())
        {
            Debug.LogError("Hide Success!");
            yield return new WaitForSeconds(0.6f);
        }

        PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(false);
        PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<PlayerInfo>().TurtleFeibiao.SetActive(true);

        // Local to this run; the skill has no boss pause, so the covered distance is never carried
        // over.
        float StartDis = PlayerDataMgr.SingleDistance;

        StartCoroutine("RandomFire");

        // Continues while the game is running or paused. Example: SkillDis 800 with ToolsAddtive
        // 0.25 lasts 800 × 1.25 = 1000 distance units.
        while (PlayerDataMgr.SingleDistance - StartDis < SkillDis * (1 + PlayerManager.ToolsAddtive)
               && (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GamePause))
        {
            // The fill is measured against SkillDis alone: 200 covered out of 800 gives 0.75.
            PowerTimeCtr.Instance.CDFastRoll.fillAmount =
                1 - (PlayerDataMgr.SingleDistance - StartDis) / SkillDis;

            // Called every frame to keep the followers hidden for the whole skill.
            PlayerManager.Instance.ForceHideFallow();

            yield return 1;
        }


        // Disabling first also makes the while check in RandomFire fail if that check is reached.
        this.enabled = false;

        StopCoroutine("RandomFire");
        StopCoroutine("SlowAnim");
        // Needed when a slow motion was cut off, because stopping SlowAnim skips its own restore
        // line.
        if (mSlowAnim) Time.timeScale = mSlowStart;

        mSlowAnim = false;

        PowerTimeCtr.Instance.CDFastRoll.gameObject.SetActive(false);

        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Run2");
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(true);
        PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<PlayerInfo>().TurtleFeibiao.SetActive(false);
        // Also turns off the FastRollAI component, whose cooldown bar this skill uses.
        AIMgr.Instance.FastRollAI.enabled = false;


        // Waits 0.6 s after the followers are shown again before clearing the flag.
        if (PlayerManager.Instance.ShowZombieFallow())
        {
            Debug.LogError("Hide Success!");
            yield return new WaitForSeconds(0.6f);
        }

        mSlowAnim = false;
    }

    private IEnumerator SlowAnim()
    {
        // mSlowStart is recorded only when no slow motion is active, so it holds the scale from
        // before the slow-down.
        if (!mSlowAnim) mSlowStart = Time.timeScale;
        mSlowAnim = true;
        float start = Time.timeScale;
        Time.timeScale = 0.2f;
        // WaitForSeconds counts scaled time, so at a scale of 0.2 this lasts about 0.5 / 0.2 = 2.5
        // real seconds.
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = start;
        mSlowAnim = false;
    }
    //Random anim
    IEnumerator RandomFire()
    {
        // Starting at 0, the update below gives 0+1 = 1, then 1%3+1 = 2. The next pass gives 2+1 =
        // 3, then 3%3+1 = 1, and the one after that gives 3. Patterns therefore run 2, 1, 3, 2, 1,
        // 3…
        int AttackId = 0;
        // Counts actions from 1; only actions 1 to 3 start a slow motion.
        int FirstTimeAction = 1;
        // The loop ends when the component is disabled and this check is next reached.
        while (this.enabled)
        {
            //Calculate the current action id.
            AttackId = AttackId + 1;
            AttackId = AttackId % 3 + 1;
            int ActionId = AttackId;

            if (ActionId == 1)
            {
                PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Roll");
                PlayerManager.Instance.CurrentPlayerinfo.anim["Roll"].speed = 1.0f;

                // Each wait is a clip length divided by the time scale read at that moment; a
                // scale of 0 falls back to 1 so the division stays defined.
                float Factor = 1;

                if (Time.timeScale != 0)
                {
                    Factor = Time.timeScale;
                }
                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim["Roll"].length / Factor);

                string AttackAnimName = "feibiao" + AttackId.ToString();
                PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade(AttackAnimName);
                Factor = 1;

                if (Time.timeScale != 0)
                {
                    Factor = Time.timeScale;
                }

                // Pattern 1 splits the attack clip in halves and spawns the projectile at the
                // midpoint.
                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim[AttackAnimName].length / (2 * Factor));
                if (FirstTimeAction < 4)
                {
                    StartCoroutine("SlowAnim");
                }
                GameObject obj = Instantiate(FiebiaoObj) as GameObject;
                obj.transform.parent = PlayerManager.Instance.transform;
                // Projectiles are children of PlayerManager, placed 5 units above the player's
                // local position and given its rotation.
                obj.transform.localPosition = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition + Vector3.up * 5.0f;
                obj.transform.rotation = PlayerManager.Instance.transform.rotation;
                obj.SetActive(true);

                SoundManager.Instance.PlayOneShot(EffectMusicType.feibiao);

                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim[AttackAnimName].length / (2 * Factor));

                // Random.Range on ints excludes the upper bound, so this picks MtRun1 or MtRun2.
                int Id = Random.Range(1, 3);
                string RunAnim = "MtRun" + Id.ToString();
                PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade(RunAnim);

            }
            else if (ActionId == 2)
            {

                PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Roll");

                float Factor = 1f;
                if (Time.timeScale != 0)
                {
                    Factor = Time.timeScale;
                }
                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim["Roll"].length / Factor);
                Factor = 1;

                if (Time.timeScale != 0)
                {
                    Factor = Time.timeScale;
                }

                string AttackAnimName = "feibiao" + AttackId.ToString();
                PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade(AttackAnimName);
                // Pattern 2 spawns the projectile at two thirds of the attack clip, then waits the
                // last third.
                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim[AttackAnimName].length * 2 / (3 * Factor));

                GameObject obj = Instantiate(FiebiaoObj) as GameObject;
                obj.transform.rotation = PlayerManager.Instance.transform.rotation;
                obj.transform.parent = PlayerManager.Instance.transform;
                obj.transform.localPosition = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition + Vector3.up * 5.0f;
                obj.SetActive(true);

                SoundManager.Instance.PlayOneShot(EffectMusicType.feibiao);

                if (FirstTimeAction < 4)
                {
                    StartCoroutine("SlowAnim");
                }
                obj.GetComponent<FiebiaoCtr>().OneAnima();

                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim[AttackAnimName].length * 1 / (3 * Factor));

                int Id = Random.Range(1, 3);
                string RunAnim = "MtRun" + Id.ToString();

                PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade(RunAnim);

            }
            else
            {
                // Pattern 3 skips the roll and throws two projectiles. The first comes at one
                // third of the clip and the second 0.42 clip lengths later, followed by 0.25 more
                // before running. The three waits add up to about one clip length.
                string AttackAnimName = "feibiao" + AttackId.ToString();
                PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade(AttackAnimName);

                float Factor = 1;

                if (Time.timeScale != 0)
                {
                    Factor = Time.timeScale;
                }
                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim[AttackAnimName].length / (3 * Factor));

                GameObject obj = Instantiate(FiebiaoObj) as GameObject;
                obj.transform.rotation = PlayerManager.Instance.transform.rotation;
                obj.transform.parent = PlayerManager.Instance.transform;
                obj.transform.localPosition = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition + Vector3.up * 5.0f;
                obj.GetComponent<FiebiaoCtr>().OneAnima();
                obj.SetActive(true);

                SoundManager.Instance.PlayOneShot(EffectMusicType.feibiao);

                if (FirstTimeAction < 4)
                {
                    StartCoroutine("SlowAnim");
                }
                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim[AttackAnimName].length * 0.42f / Factor);

                GameObject Obj = Instantiate(FiebiaoObj) as GameObject;
                Obj.transform.rotation = PlayerManager.Instance.transform.rotation;
                Obj.transform.parent = PlayerManager.Instance.transform;
                Obj.transform.localPosition = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition + Vector3.up * 5.0f;
                Obj.SetActive(true);

                SoundManager.Instance.PlayOneShot(EffectMusicType.feibiao);



                Obj.GetComponent<FiebiaoCtr>().OneAnima();
                int Id = Random.Range(1, 3);
                string RunAnim = "MtRun" + Id.ToString();

                yield return new WaitForSeconds(PlayerManager.Instance.CurrentPlayerinfo.anim[AttackAnimName].length * 0.25f / Factor);

                PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade(RunAnim);
            }


            FirstTimeAction++;

            // One second of scaled time passes between actions.
            yield return new WaitForSeconds(1.0f);
        }

        // Reached only when the loop check itself finds the component disabled, not when the
        // coroutine is stopped by name.
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("MtRun2");

    }

    public void Jump()
    {
        // PlayNow starts the roll at once, and each CompleteOthers entry waits for the queue
        // ahead. The result is roll, jump, one of feibiao1 to feibiao3, then a run clip.
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Roll", 0.3f, QueueMode.PlayNow, PlayMode.StopAll);
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Jump", 0.3f, QueueMode.CompleteOthers, PlayMode.StopAll);

        // The upper bound is exclusive, so this is 1 to 3.
        int AttackId = Random.Range(1, 4);
        string AttackAnimName = "feibiao" + AttackId.ToString();
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued(AttackAnimName, 0.3f, QueueMode.CompleteOthers, PlayMode.StopAll);
        int Id = Random.Range(1, 3);
        string RunAnim = "MtRun" + Id.ToString();
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued(RunAnim, 0.5f, QueueMode.CompleteOthers, PlayMode.StopAll);
    }

    public void Roll()
    {
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Roll", 0.3f, QueueMode.PlayNow, PlayMode.StopAll);
        // Same chain as Jump, with a second roll in place of the jump.
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Roll", 0.2f, QueueMode.CompleteOthers, PlayMode.StopAll);

        int AttackId = Random.Range(1, 4);
        string AttackAnimName = "feibiao" + AttackId.ToString();
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued(AttackAnimName, 0.3f, QueueMode.CompleteOthers, PlayMode.StopAll);
        int Id = Random.Range(1, 3);
        string RunAnim = "MtRun" + Id.ToString();
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued(RunAnim, 0.5f, QueueMode.CompleteOthers, PlayMode.StopAll);
    }

    public void RandomRun()
    {
        int Id = Random.Range(1, 3);
        string RunAnim = "MtRun" + Id.ToString();
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued(RunAnim, 0.3f, QueueMode.PlayNow, PlayMode.StopAll);

    }

    public void RandomOcurr()
    {
        // Id is 1 or 2, so one of the two branches always runs.
        int Id = Random.Range(1, 3);

        if (Id == 1)
        {
            Jump();
            return;
        }
        if (Id == 2)
        {
            Roll();
            return;
        }
    }

    public void ForceStop()
    {

        if (!this.enabled)
        {
            return;
        }
        // Stopping every coroutine cuts off any slow motion, so the scale saved before it is put
        // back on the next line.
        this.StopAllCoroutines();
        if (mSlowAnim) Time.timeScale = mSlowStart;
        // Reactivates the player's child named Quad.
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(true);

        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2", 0.2f, QueueMode.PlayNow, PlayMode.StopSameLayer);

        //Run
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.SetActive(true);
        PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<PlayerInfo>().TurtleFeibiao.SetActive(false);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("Run");

        // Puts the player back at height y = 0, keeping x and z.
        Vector3 v3 = PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition;
        v3.y = 0;
        PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition = v3;
        GameManger.Instance.runState = RunningState.Default;
        PlayerManager.Instance.HideFasteff();
        PowerTimeCtr.Instance.CDFastRoll.gameObject.SetActive(false);
        mSlowAnim = false;
        this.enabled = false;

        // Started after the component is disabled; the coroutine still runs to its end.
        StartCoroutine("showFallow");


    }

    private IEnumerator showFallow()
    {
        int len = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length;
        yield return new WaitForSeconds(0.3f);
        // Followers reappear only if neither MultiBody nor FastRun is active and no boss is
        // showing; BossOpen follows one short wait later.
        if (!AIMgr.Instance.MultiBodyAI.enabled && !AIMgr.Instance.FastRun.enabled && !BossMgr.Instance.BossShow)
        {
            PlayerManager.Instance.ShowZombieFallow();
            yield return new WaitForSeconds(0.01f);
            TouchScreen.Instance.BossOpen();
        }
        // Drains the shared bar by 0.1 per frame until the fill is below 0.1.
        while (PowerTimeCtr.Instance.CDFastRoll.fillAmount >= 0.1f)
        {
            PowerTimeCtr.Instance.CDFastRoll.fillAmount -= 0.1f;
            yield return 1;
        }
        PowerTimeCtr.Instance.CDFastRoll.gameObject.SetActive(false);
    }
}
