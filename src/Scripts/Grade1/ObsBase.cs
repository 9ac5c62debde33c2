/*
 * Defines the obstacle kinds and the base component that filters trigger contacts before damage is
 * dealt. OnEnable resets the counters each time the object is enabled and takes the collision
 * particle from PlayerManager. OnTriggerEnter checks the HP gate and the Qing dodge roll first.
 * Then it handles Feibiao hits, the flight and energy AIs that fling obstacles away, and the
 * Rainbow, under-run and revive states. Only after all of these does it call the virtual
 * CollisionHandle that subclasses such as Obs override. Armor-layer contacts are handled
 * separately.
 */
using UnityEngine;
using System;

/// <summary>
/// The type decides which obstacles are flung away during power-ups and which crash sound Obs
/// plays.
/// </summary>
public enum ObsType
{
    Default,
    JuMa,
    BingLing,
    BingZhui,
    Barrel,
    SnowBall,
    RoadObs,
    Cactus,
}

public class ObsBase : MonoBehaviour {

    public ObsType LocalType = ObsType.Default;

    public GameObject CollisionPartical;
    private bool Lock;
    
    private int DamageCnt;

    //障碍物碰到 玩家( 受伤 ) 或者僵尸( 撞死 )时,攻击力
    [SerializeField]
    protected int DamageNumOnZombie = 30;
    [SerializeField]
    protected int DamageNumOnPlayer = 50;
    [SerializeField]
    protected int Totaldamage = 0;

    protected bool HasDamage = false;

    public GameObject mshadow;
    // Use this for initialization
    void OnEnable()
    {
        Lock = false;
        DamageCnt = 0;
        Totaldamage = 0;
        // Any inspector value is replaced here, on every enable, by the player death particle
        // object.
        CollisionPartical = PlayerManager.Instance.PlayerDiePartical.gameObject;
        HasDamage = false;
    }

    public virtual void CollisionHandle(GameObject Other) { }
    public virtual void DamageOnPlayer(int damage) { }
    public virtual void DamageOnZombie(int damage) { }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
        	
        	// Once the HP slider reaches zero, further contacts are ignored.
        	if(PlayerHPMgr.Instance.HpSlider.value <= 0){
        		return;
        	}
        	
            if (PlayerManager.Instance.CurrentPlayer == Characters.Qing)
            {
                // Values 0 to 19 out of 0 to 99 give Qing a 20 percent dodge chance, which skips
                // all damage.
                int isDodge = UnityEngine.Random.Range(0, 100);
                if (isDodge <= 19)
                {
                    NtfMgr.Instance.ShowNtf("闪避!", NtfSize.min, 1);
                    return;
                }
            }

            //撞到飞镖
            if (other.tag == "Feibiao")
            {
                // A Feibiao-tagged contact leaves a smoke effect at the obstacle's position and
                // disables the obstacle and its shadow without any damage.
                GameObject Doff = Instantiate(AIMgr.Instance.FeibiaoEff) as GameObject;
                 Doff.transform.position = transform.position;

                SoundManager.Instance.PlayOneShot(EffectMusicType.Smook);

                gameObject.SetActive(false);
                if (mshadow != null)
                {
                    mshadow.SetActive(false);
                }
                return;
            }

            if (mshadow != null)
            {
                mshadow.SetActive(false);
            }

            //飞行相关处理
            if (AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.FastRollAI.enabled || AIMgr.Instance.FastRun.enabled || AIMgr.Instance.DeathRunAI.enabled || AIMgr.Instance.PoliceEnergeAI.enabled ||
                 AIMgr.Instance.AXMEnergeAI.enabled || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled || AIMgr.Instance.GuiEnergeAI.enabled ||
                AIMgr.Instance.MultiBodyAI.enabled)
            {
                
                // Only the listed types get a DropSthFly on the parent and fly off; BingLing and
                // Default do not. The GetComponent check reuses an existing DropSthFly instead of
                // adding another. Either way, the contact deals no damage.
                if (LocalType == ObsType.Barrel || LocalType == ObsType.SnowBall || LocalType == ObsType.RoadObs || LocalType == ObsType.Cactus || LocalType == ObsType.BingZhui || LocalType == ObsType.JuMa)
                {
                    DropSthFly desf = transform.parent.GetComponent<DropSthFly>();
                    if (!desf)
                    {
                        desf = transform.parent.gameObject.AddComponent<DropSthFly>();
                    }
                    desf.SetFlyAnima(transform.parent.localPosition);
                }
                return;
            }
            // With only the wing AI on, only BingZhui is flung away; other obstacles are passed
            // through.
            if (AIMgr.Instance.FastWingAI.enabled)
            {
                if (LocalType == ObsType.BingZhui)
                {
                    DropSthFly desf = transform.parent.GetComponent<DropSthFly>();
                    if (!desf)
                    {
                        desf = transform.parent.gameObject.AddComponent<DropSthFly>();
                    }
                    desf.SetFlyAnima(transform.parent.localPosition);
                }
                return;
            }

            if (AIMgr.Instance.Rainbow.enabled)
            {
                Destroy(gameObject, 0.1F);
                return;
            }

            // During the under-run AI or revive, the contact is ignored entirely.
            if (AIMgr.Instance.UnderRunAI.enabled || GameManger._CurrentGameState == GameState.GameRevive)
            {
     
                return;
            }

            //如果是隐藏金币的模式
            if (AIMgr.Instance.MultiBodyAI.enabled)
            {
                //如果是隐藏状态的话,0.1秒消失该障碍物
                if (AIMgr.Instance.MultiBodyAI.GetComponent<MultiBody>().Protected)
                {
                    Destroy(gameObject, 0.1F);
                    return;
                }
                //如果不是隐藏状态,那么就会有失败动画,然后消失该障碍物
                other.SendMessage("TurtleDie",SendMessageOptions.DontRequireReceiver);
                Destroy(gameObject, 0.01F);
                if (mshadow != null)
                {
                    Destroy(mshadow, 0.01f);
                }
                return;
            }
           

            // Damage is applied at most four times per activation, because OnEnable resets
            // DamageCnt. Each time, a poof is parented to the collider and the subclass handles
            // the damage. A player hit then slows the game, with level 1 for SnowBall and 0 for
            // other types.
            if (DamageCnt < 4)
            {
                DamageCnt++;
                GameObject Doff = Instantiate(PlayerManager.Instance.PoofEff) as GameObject;
                Doff.transform.parent = other.transform;
                Doff.transform.localPosition = new Vector3(0,0.5F,0);
                Doff.SetActive(true);
                CollisionHandle(other.gameObject);

                if (other.gameObject.layer == GameLayer.PlayerLayer)
                {
                    if (LocalType == ObsType.SnowBall)
                    {
                        GameManger.Instance.SlowDown(1);
                    }
                    else
                    {
                        GameManger.Instance.SlowDown(0);
                    }
                }
            }
        }
        // This check sits outside the player and zombie block. An armor hit disables the obstacle
        // and its collider and re-enables armor collision through AIMgr. RoadObs obstacles are
        // also destroyed outright.
        if (other.gameObject.layer == GameLayer.Armor)
        {
            Debug.LogError("Hit Armor!!!");
            Lock = true;
            gameObject.SetActive(false);
            AIMgr.Instance.EnableArmorCollision();
            collider.enabled = false;
            //被盔甲撞到的路面障碍物直接销毁,防止下次这个障碍物还在!
            if (LocalType == ObsType.RoadObs)
            {
                Destroy(gameObject);
            }

           

            return;
        }
    }

}
