/*
 * Makes an NPC react once when a collider on the player or zombie layer enters its trigger.
 * OnTriggerEnter filters by game state and active AI modes, locks the NPC, and has actionHandle
 * start a coroutine chosen by NPCType. Most of these coroutines spawn a hidden clone of shotObj
 * and wait a second. They then aim Throw at a point ahead of the player, or of a MultiBody copy,
 * and call SetAminSurve, which builds and plays an arc clip at runtime. Until the NPC is locked,
 * Update rescales its local z by the player's forward speed; once CanMove is set, Update slides
 * the body forward instead. OnEnable clears both flags and records the base position, so
 * re-enabling the object resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCActionTrigger : MonoBehaviour
{


    /// <summary>
    /// Legacy Animation on the NPC body. The coroutines queue its clips, and Update slides its
    /// transform.
    /// </summary>
    [SerializeField]
    private Animation anim;
    [SerializeField]
    private Transform shotPos;
    /// <summary>
    /// Template that the throwing coroutines clone. For the Ruffian type it supplies the
    /// NPCPushHandle that gets enabled instead.
    /// </summary>
    [SerializeField]
    private Transform shotObj;
    [SerializeField]
    private NPCType npcType;
    /// <summary>
    /// Plays the generated MyThrow clip. Its transform is turned toward the target, so the clip's
    /// local z motion heads there.
    /// </summary>
    [SerializeField]
    private Animation Throw;
    [SerializeField]
    private GameObject AnimAttachObj;
    /// <summary>
    /// Set on the first qualifying contact and cleared in OnEnable. While false, Update overwrites
    /// the local position every frame.
    /// </summary>
    [SerializeField]
    private bool locked;

    private NPCPushHandle npcPush;

    /// <summary>
    /// When true, the throwing coroutines leave the clone hidden and skip SetAminSurve, so CanMove
    /// also stays false on that path.
    /// </summary>
    public bool IsAbsorbed;  //300分支加速状态

    /// <summary>
    /// Set by SetAminSurve and by the General, Pedlar and Ruffian coroutines. Once true, Update
    /// moves the body on every running frame.
    /// </summary>
    private bool CanMove;    //moveing
    [SerializeField]
    private GameObject AttachedMoveObj;

    /// <summary>
    /// Captured in OnEnable as the base for the speed scaling in Update.
    /// </summary>
    private Vector3 PrimtempPostion;     //原始位置
    [SerializeField]
    private bool HasEnterTrigger;  //wether incheck loction

    private void Update()
    {
        // Moves 20 units per second along the player's forward vector, about 0.33 units per frame
        // at 60 fps.
        if (CanMove && GameManger._CurrentGameState == GameState.GameRunning)
        {
            // This return also skips the unlocked repositioning below for as long as a tutorial
            // runs.
            if (TutorialMgr.Instance && TutorialMgr.Instance.IsTutorial)
                return;
            var vv = PlayerManager.Instance.transform.forward;
            anim.transform.Translate(vv * Time.deltaTime * 20, Space.World);
            if (AttachedMoveObj != null)
            {
                AttachedMoveObj.transform.Translate(vv * Time.deltaTime * 20, Space.World);

            }
        }

        if (!locked)
        {
            // Only z is scaled, by ForwardSpeed/90: at speed 90 the base z is kept, at 45 it is
            // halved. Locking freezes whatever position the last frame set.
            var temppos = PrimtempPostion;
            temppos.z = temppos.z * (PlayerCtr.Instance.ForwardSpeed / 90);
            this.transform.localPosition = temppos;
        }

    }

    private void OnEnable()
    {
        locked = false;
        CanMove = false;

        PrimtempPostion = this.transform.localPosition;

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {

            HasEnterTrigger = true;

            
             // Under these modes the contact is ignored with locked still false, so a later
             // contact can still trigger the NPC.
             if (AIMgr.Instance.UnderRunAI.enabled || GameManger._CurrentGameState == GameState.GameRevive || AIMgr.Instance.MultiBodyAI.enabled)
                return;
            if (GameManger._CurrentGameState != GameState.GameRunning)
                return;




            // During DeathRunAI there is no reaction once the HP slider is at or below zero.
            if ((AIMgr.Instance.DeathRunAI.enabled) && PlayerHPMgr.Instance.HpSlider.value <= 0)
                return;

            if (other.gameObject.tag == "Feibiao")
                return;
            if (!locked)
            {
                // locked is set before actionHandle runs. If actionHandle bails out because of an
                // active AI mode, the NPC stays locked and won't react again until it is
                // re-enabled.
                locked = true;
                StopAllCoroutines();
                actionHandle(npcType);
            }


        }

    }

    void actionHandle(NPCType type)
    {
        if (AIMgr.Instance.UnderRunAI.enabled ||AIMgr.Instance.FastRun.enabled ||  AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.DeathRunAI.enabled)
            return;

        // StartCoroutine cannot run on an inactive GameObject, so this guards the calls below.
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        // Coroutines are started by method-name string, so renaming an IEnumerator below breaks
        // this dispatch without a compile error.
        switch (type)
        {
            case NPCType.General:
                // While MagnetAI is enabled, a General NPC neither animates nor moves.
                if (!AIMgr.Instance.MagnetAI.enabled)
                {
                    StartCoroutine("generalAnim");
                }

                break;
            case NPCType.Police:
                StartCoroutine("policeAnim");
                break;

            case NPCType.Pedlar:
                StartCoroutine("pedlarAnim");
                break;

            case NPCType.Soldier:
                StartCoroutine("soldierAnim");
                break;

            case NPCType.Ruffian:
                Debug.LogError("痞子推------------------------");
                StartCoroutine("ruffianAnim");
                break;

            case NPCType.Miner:
                StartCoroutine("MinerAnim");
                break;
            case NPCType.Aborigines:
                StartCoroutine("AboriginesAnim");
                break;


            // Other types do nothing but stay locked.
            default:
                break;
        }
    }


    /// <summary>
    /// TurnBack and Cast are queued while a hidden clone sits at shotPos. After one second the
    /// target is computed and the arc is launched, then the run and look clips are switched on a
    /// fixed timeline.
    /// </summary>
    IEnumerator MinerAnim()
    {
        anim.CrossFadeQueued("TurnBack", 0.5f, QueueMode.PlayNow);
        var obj = (GameObject)Instantiate(shotObj.gameObject);

        obj.transform.position = shotPos.position;
        Vector3 shotPosVec = shotPos.position;
        obj.SetActive(false);
        anim.CrossFadeQueued("Cast", 0.5f, QueueMode.CompleteOthers);
        yield return new WaitForSeconds(1);
		
        Vector3 playerPos = PlayerManager.Instance.CurrentPlayerinfo.transform.position;
		float factor = 1.0f;
        // At speed 30 or below factor stays 1, giving a target 48 units ahead. At 60 it is about
        // 0.67, giving about 32 units. Just above 30, factor drops from 1 to about 0.34.
        if(PlayerCtr.Instance.ForwardSpeed >30)
        {
            factor = PlayerCtr.Instance.ForwardSpeed / 90;
        }
        Vector3 forward = playerPos + PlayerManager.Instance.CurrentPlayerinfo.transform.forward * (48 * factor);
        // RandomGetFenshen is called separately for the check, the position and the direction, so
        // each value comes from that call's own result. OnTriggerEnter ignores contacts while
        // MultiBodyAI is enabled, so this branch matters only if it becomes enabled during the
        // wait.
        if (AIMgr.Instance.MultiBodyAI.enabled && AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen())
        {
            playerPos = AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen().transform.position;
            forward = playerPos + AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen().transform.forward * (45*factor);
        }
        
        



        // Measured before reparenting, so the distance runs from shotPos, where the clone still
        // sits.
        float dis = Vector3.Distance(obj.transform.position, forward);
        Throw.transform.LookAt(forward);
		
        // Reparenting and then zeroing the local transform makes the clone follow AnimAttachObj
        // exactly.
        obj.transform.parent = AnimAttachObj.transform;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(1, 1, 1);
        if (!IsAbsorbed)
        {
            obj.SetActive(true);
            // For example, dis 40 gives a forward travel of 5.6, a peak of 2.4 after
            // SetAminSurve's scaling, and a playback speed of about 1.09.
            SetAminSurve(dis * 0.14f, 3.2f, 0.85f);
        }
        anim.CrossFadeQueued("TurnForward", 0.5f, QueueMode.CompleteOthers);
        anim.CrossFadeQueued("ForwardRun", 0.5f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(0.5f);
		
        // PlayNow cuts in after 0.5 s even if the queued TurnForward and ForwardRun have not
        // finished.
        anim.CrossFadeQueued("BackLook", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("BackRun", 0.2f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(1);

        anim.CrossFadeQueued("ForwardLook", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("ForwardRun", 0.2f, QueueMode.CompleteOthers);

       
        yield return null;
    }
    IEnumerator AboriginesAnim()
    {
        anim.CrossFadeQueued("TurnBack", 0.5f, QueueMode.PlayNow);
        
        var obj = (GameObject)Instantiate(shotObj.gameObject);
        obj.transform.position = shotPos.position;
        Vector3 shotPosVec = shotPos.position;
        obj.SetActive(false);
        // The clone is parented before the wait, so dis below uses its world position after
        // following AnimAttachObj for a second, not shotPos.
        obj.transform.parent = AnimAttachObj.transform;
        anim.CrossFadeQueued("Cast", 0.5f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(1);

        float factor = 1.0f;
        if (PlayerCtr.Instance.ForwardSpeed > 30)
        {
            factor = PlayerCtr.Instance.ForwardSpeed / 90;
        }
        var playerPos = PlayerManager.Instance.CurrentPlayerinfo.transform.position;
        
        Vector3 forward = playerPos+ PlayerManager.Instance.CurrentPlayerinfo.transform.forward * (48*factor);
        if (AIMgr.Instance.MultiBodyAI.enabled && AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen())
        {
            playerPos = AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen().transform.position;
            forward = playerPos + AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen().transform.forward * (48*factor);
        }

        float dis = Vector3.Distance(obj.transform.position, forward);
        Throw.transform.LookAt(forward);
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(1, 1, 1);
        if (!IsAbsorbed)
        {
            obj.SetActive(true);
            // Height 2.8 becomes 2.1 and speed 1.15 becomes about 1.48, with a forward travel of
            // 0.16 × dis.
            SetAminSurve(dis * 0.16f, 2.8f, 1.15f);
        }
        anim.CrossFadeQueued("TurnForward", 0.5f, QueueMode.CompleteOthers);
        anim.CrossFadeQueued("ForwardRun", 0.5f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(0.5f);

        anim.CrossFadeQueued("BackLook", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("BackRun", 0.2f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(1);

        anim.CrossFadeQueued("ForwardLook", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("ForwardRun", 0.2f, QueueMode.CompleteOthers);


        yield return null;
    }

    /// <summary>
    /// Plays no throw: CanMove is set at once, and yield return 1 only waits one frame.
    /// </summary>
    IEnumerator generalAnim()
    {
        CanMove = true;
        anim.CrossFadeQueued("Terrior", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("ForwardRun", 0.2f, QueueMode.CompleteOthers);

        yield return 1;

    }

    /// <summary>
    /// Builds a one-second clip that animates localPosition y and z, then plays it on Throw and
    /// sets CanMove. Y is keyed 0.6, Hight, -0.6 and z is keyed 0, Dis/2, Dis over times 0, 0.5 and
    /// 1. The default Speed of 1.15 plays at about 1.48, so the arc finishes in about 0.68 s.
    /// </summary>
    public void SetAminSurve(float Dis, float Hight = 2, float Speed = 1.15f)
    {
        Speed *= 1.285f;

        CanMove = true;
        Hight *= 0.75f;   //因为动作速度变快故高度降低
        AnimationCurve curvY = new AnimationCurve();

        curvY.AddKey(0, 0.6f);
        curvY.AddKey(0.5f, Hight);
        curvY.AddKey(1, -0.6f);

        AnimationCurve curvZ = new AnimationCurve();

        curvZ.AddKey(0, 0);
        curvZ.AddKey(0.5f, 7 * Dis / 14);
        curvZ.AddKey(1, Dis);

        AnimationClip clip = new AnimationClip();
        // The path "Anim" is relative to Throw's GameObject, so the curves bind only if a child
        // with that name exists.
        clip.SetCurve("Anim", typeof(Transform), "localPosition.y", curvY);
        clip.SetCurve("Anim", typeof(Transform), "localPosition.z", curvZ);

        // Every call adds a clip under the same name, MyThrow.
        Throw.AddClip(clip, "MyThrow");
        Throw["MyThrow"].speed = Speed;
        Throw.Play("MyThrow");

    }

    
	
    /// <summary>
    /// Waits 0.25 s before the same throw sequence. Unlike Miner, the clone's local position is not
    /// zeroed, so it keeps its offset from AnimAttachObj.
    /// </summary>
    IEnumerator policeAnim()
    {
        Vector3 playerPos2 = PlayerManager.Instance.CurrentPlayerinfo.transform.position;

        yield return new WaitForSeconds(0.25f);
        
        anim.CrossFadeQueued("TurnBack", 0.5f, QueueMode.PlayNow);
        var obj = (GameObject)Instantiate(shotObj.gameObject);
        obj.transform.position = shotPos.position;
        Vector3 shotPosVec = shotPos.position;
        obj.SetActive(false);
        obj.transform.parent = AnimAttachObj.transform;
        obj.transform.localEulerAngles = Vector3.zero;
        anim.CrossFadeQueued("Cast", 0.5f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(1);


        Vector3 playerPos = Vector3.zero;
        Vector3 forward = Vector3.zero;
        float factor = 1.0f;
        if (PlayerCtr.Instance.ForwardSpeed > 30)
        {
            factor = PlayerCtr.Instance.ForwardSpeed / 90;
        }

            playerPos = PlayerManager.Instance.CurrentPlayerinfo.transform.position;
            // Uses the normalized forward at 70 × factor, about 47 units at speed 60. The
            // MultiBody case below uses 45.
            forward = playerPos + PlayerManager.Instance.CurrentPlayerinfo.transform.forward.normalized * (70*factor);
        if (AIMgr.Instance.MultiBodyAI.enabled && AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen())
        {
            playerPos = AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen().transform.position;
            forward = playerPos + AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen().transform.forward.normalized * (45*factor);
        }
        // Draws a vertical 100-unit line at the target, visible in the Scene view.
        Debug.DrawRay(forward, Vector3.up * 100);
        float dis = Vector3.Distance(obj.transform.position, forward);
        Throw.transform.LookAt(forward);
        
        if (!IsAbsorbed)
        {
            obj.SetActive(true);
            // Height 1.5 becomes 1.125 and the forward travel is 0.11 × dis.
            SetAminSurve(dis * 0.11f, 1.5f, 1.15f);
        }
        anim.CrossFadeQueued("TurnForward", 0.5f, QueueMode.CompleteOthers);
        anim.CrossFadeQueued("ForwardRun", 0.5f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(0.5f);

        anim.CrossFadeQueued("BackLook", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("BackRun", 0.2f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(1);

        anim.CrossFadeQueued("ForwardLook", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("ForwardRun", 0.2f, QueueMode.CompleteOthers);





        yield return null;
    }

    IEnumerator soldierAnim()
    {
        anim.CrossFadeQueued("TurnBack", 0.5f, QueueMode.PlayNow);
        var obj =  (GameObject)Instantiate(shotObj.gameObject);
        obj.transform.position = shotPos.position;
         Vector3 shotPosVec = shotPos.position;
        obj.SetActive(false);
        obj.transform.parent = AnimAttachObj.transform;
        // Only scale is reset here. The clone keeps the local position and rotation it got from
        // reparenting.
        obj.transform.localScale = Vector3.one;
        anim.CrossFadeQueued("Cast", 0.5f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(1);

        float factor = 1.0f;
        if (PlayerCtr.Instance.ForwardSpeed > 30)
        {
            factor = PlayerCtr.Instance.ForwardSpeed / 90;
        }
        var playerPos = PlayerManager.Instance.CurrentPlayerinfo.transform.position;
        // Evaluates as forward × 58 × factor, 58 units ahead at speeds of 30 or below.
        Vector3 forward = playerPos + PlayerManager.Instance.CurrentPlayerinfo.transform.forward.normalized * 58*factor;
        if (AIMgr.Instance.MultiBodyAI.enabled && AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen())
        {
            playerPos = AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen().transform.position;
            forward = playerPos + AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().RandomGetFenshen().transform.forward.normalized * (45*factor);
        }
        float dis = Mathf.Abs(Vector3.Distance(obj.transform.position, forward));
        Debug.DrawRay(forward, Vector3.up * 100);
        Throw.transform.LookAt(forward);
        if (!IsAbsorbed)
        {
            obj.SetActive(true);
            SetAminSurve(dis * 0.14f, 2.3f, 1.15f);
        }
        anim.CrossFadeQueued("TurnForward", 0.5f, QueueMode.CompleteOthers);
        anim.CrossFadeQueued("ForwardRun", 0.5f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(0.5f);

        anim.CrossFadeQueued("BackLook", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("BackRun", 0.2f, QueueMode.CompleteOthers);

        yield return new WaitForSeconds(1);

        anim.CrossFadeQueued("ForwardLook", 0.2f, QueueMode.PlayNow);
        anim.CrossFadeQueued("ForwardRun", 0.2f, QueueMode.CompleteOthers);

        yield return null;
    }

    /// <summary>
    /// Spawns no clone. It enables the NPCPushHandle on shotObj and queues Push, TurnForward,
    /// BackLook and BackRun with the default queue mode. The wait lasts one BackRun length counted
    /// from now, not from when BackRun starts, and CanMove is only set afterward.
    /// </summary>
    IEnumerator ruffianAnim()
    {
        npcPush = shotObj.GetComponent<NPCPushHandle>();
        anim.CrossFadeQueued("Push", 0.2f, QueueMode.PlayNow);
        npcPush.enabled = true;
        anim.CrossFadeQueued("TurnForward", 0.1f);
        anim.CrossFadeQueued("BackLook", 0.2f);
        anim.CrossFadeQueued("BackRun", 0.2f);

        yield return new WaitForSeconds(anim["BackRun"].length);
        CanMove = true;
        anim.CrossFadeQueued("ForwardLook", 0.2f);
        anim.CrossFadeQueued("ForwardRun", 0.2f);

      

        yield return null;
    }

    /// <summary>
    /// Moves at once and plays BackLookRun for three seconds, then cuts straight to ForwardRun.
    /// </summary>
    IEnumerator pedlarAnim()
    {
        CanMove = true;
        anim.CrossFadeQueued("BackLookRun", 0.2f, QueueMode.PlayNow);
        yield return new WaitForSeconds(3.0f);
        anim.CrossFadeQueued("ForwardRun", 0.2f, QueueMode.PlayNow);

    }
}
