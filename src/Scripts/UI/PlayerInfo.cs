/*
 * Holds the scene references for one playable character: its animations, effect objects,
 * controllers and the follower anchor points in ZombiePt. On enable it moves the follower
 * container under PlayerManager and sets its scale and x offset. On Start it clamps Id to the
 * range 0 to 6. The nested classes keep per-character base values as static fields, which every
 * instance shares.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour 
{
	public string Name;
	public int Id;
	public Animation PlayerAmin;
	public Animation ChildZombieAnim;
	public Transform[] ZombiePt;
	public GameObject QiziObj;
	public GameObject WingObj;
	public GameObject YunEffect;
	public GameObject EnergeEff;
	public GameObject Rainbow;
    public MeshRenderer Shadow;
    public GameObject PetParent;
	public Transform DGWingParent;
    public GameObject TurtleFeibiao;
    public ThirdPersonController Thpctr;
    public ThirdPersonCamera ThpCam;

    void Start()
    {
        // Unity runs Start after OnEnable, so Id is clamped only after the first enable has
        // already run.
        if (Id < 0)
        {
            Id = 0;
        }
        else if (Id >6)
        {
            Id = 6;
        }
    }

    void OnEnable()
    {

        // Reparents the parent of ZombiePt[0], the follower container, under PlayerManager, so it
        // takes its transform from there. This needs ZombiePt to be non-empty.
        ZombiePt[0].transform.parent.parent = PlayerManager.Instance.transform;
        ZombiePt[0].transform.parent.transform.localScale = new Vector3(5, 5, 5);

        Vector3 position = ZombiePt[0].transform.parent.transform.localPosition;
        // Only x is set; y and z keep the local values they had right after reparenting.
        position.x = 0.311f;
        ZombiePt[0].transform.parent.transform.localPosition = position;
    }
    public class CommonPlayerInfo
    {
        public const string RoleDiscription = "节能大师";
        /// <summary>
        /// All four classes start with 600 energy and an infect limit of 4. Because these fields
        /// are static, they are shared game-wide and not tied to any PlayerInfo instance.
        /// </summary>
        public static float Energy = 600;
        public static int InfectLimit = 4;
        public static float EnergyExpend = 1;
        
        public static int StarLevel = 0;
        public static bool IsSatisfyDis = false;
        public static bool IsSatisfyPeopleNum = false;
        public static bool IsSatisfyCoinNum = false;
    }

    public class MMPlayerInfo
    {
        public const string RoleDiscription = "转化大师";
        public static float Energy = 600;
        public static int InfectLimit = 4;
        public static float AddEnergy = 1;
        public static int StarLevel = 0;
        public static bool IsSatisfyDis = false;
        public static bool IsSatisfyPeopleNum = false;
        public static bool IsSatisfyCoinNum = false;
    }
    public class PolicePalyerInfo
    {
        public const string RoleDiscription = "转化大师";
        public static float Energy = 600;
        public static int InfectLimit = 4;
        public static float AddScore = 1;
        public static int StarLevel = 0;
        public static bool IsSatisfyDis = false;
        public static bool IsSatisfyPeopleNum = false;
        public static bool IsSatisfyCoinNum = false;
    }

    public class JacksonPlayerInfo
    {
        public const string RoleDiscription = "节能大师";
        public static float Energy = 600;
        public static int InfectLimit = 4;
        public static float EnergyExpend = 1;
        public static float AddScore = 1;
        public static float AddEnergy = 1;
        public static int StarLevel = 0;
        public static bool IsSatisfyDis = false;
        public static bool IsSatisfyPeopleNum = false;
        public static bool IsSatisfyCoinNum = false;
    }
}
