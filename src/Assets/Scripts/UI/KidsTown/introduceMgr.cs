/*
 * Shows a purchase offer for a character or pet that the player has not yet unlocked.
 * ShowIntroduce gates the offer on TutorialMgr.HasShow and on two public use counters, then
 * ShowIntroduce2 sends each type to a picker. The picker chooses a random item, falls back to any
 * item still locked, turns on the matching display object and stores an IntroduceId. Lingqu later
 * starts payment for that stored id. Quit plays the tween backwards, and its finish event calls
 * Hide by name. IntroduceCharacterJieLi opens the tortoise offer directly and pauses the game, and
 * Quit resumes it when time is stopped.
 */
using System;
using UnityEngine;

public class introduceMgr : MonoBehaviour
{
    public enum IntroduceType
    {
        vip,
        Character,
        pet,
        jieli
    }

    public GameObject IntroduceRoot;
    [SerializeField]
    GameObject xiaomei;
    [SerializeField]
    GameObject shengdanken;
    [SerializeField]
    GameObject shengui;
    [SerializeField]
    GameObject yugang;
    [SerializeField]
    GameObject luche;

    [SerializeField] UIButton Liqu;
    EventDelegate evt = new EventDelegate();

    /// <summary>
    /// Id of the item now on offer; it stays Default until a picker runs, and Lingqu ignores
    /// Default.
    /// </summary>
    IntroduceId _CurrentPurchaseId = IntroduceId.Default;
    

    /// <summary>
    /// Threshold counters: a character offer needs at least 3, a pet offer at least 2. Both are
    /// reset to 0 when an offer passes the check or is quit.
    /// </summary>
    public int LowCharacterUseCnt = 0;
    public int LowPetUseCnt = 0;

    [SerializeField] UILabel LQ;

    IntroduceType _CurrentType;
    [SerializeField]
    GameObject Mask;
    public bool Test = false;
    /// <summary>
    /// Static flag set when an offer is handled and cleared by Quit and Hide.
    /// </summary>
    public static bool HasShow = false;

    public TweenScale Ts;

    public static introduceMgr Instance = null;

    /// <summary>
    /// Start binds evt to Hide, so Quit depends on Start having run first.
    /// </summary>
    void Start()
    {
        Instance = this;
        evt.target = this;
        evt.methodName = "Hide";

        HasShow = false;

    }

    public bool ShowIntroduce(IntroduceType type,bool AnimDelay=false)
    {

        Debug.LogError("Introduce--11111---------- ||||||||||||||" + type);

        // No offer appears while the tutorial is showing.
        if (TutorialMgr.HasShow)
        {
            return false;
        }

        Debug.LogError("Introduce------22222------ ||||||||||||||" + type);

        // Example: with LowCharacterUseCnt at 2 the call returns false; at 3 it resets to 0 and
        // the offer goes ahead.
        if (type == IntroduceType.Character)
        {
            if (LowCharacterUseCnt < 3)
            {
                return false;
            }
            LowCharacterUseCnt = 0;
        }

        if (type == IntroduceType.pet)
        {
            if(LowPetUseCnt<2)
            {
                return false;
            }
            LowPetUseCnt = 0;
        }
        
        _CurrentType = type;
        return ShowIntroduce2(type);
        
    }

    /// <summary>
    /// Returns true when an offer was shown or the vip case was handled. jieli matches no case
    /// here, so it returns false but still sets HasShow.
    /// </summary>
    public bool ShowIntroduce2(IntroduceType type)
    {
        bool HasNoBuy = false;
        switch(type)
        {
            case IntroduceType.Character:
                HasNoBuy = IntroduceCharacter();
                break;
            case IntroduceType.pet:
                HasNoBuy = IntroducePet();
                break;
            case IntroduceType.vip:
                // The vip case shows nothing: it hides the root and mask, allows exit again and
                // reports true.
                IntroduceRoot.SetActive(false);
                Mask.SetActive(false);
                HasNoBuy = true;
                PlayerDataMgr.Instance.IsAllowExit = true;
                break;
        }
        HasShow = true;
        return HasNoBuy;
    }

    bool IntroducePet()
    {
        // The int overload of Random.Range excludes the upper bound, so i is 0 or 1.
        int i = UnityEngine.Random.Range(0, 2);
        bool AreadyActiveAll = false;
        switch (i)
        {
            case 1:
                if (PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Two))
                {
                    AreadyActiveAll = true;
                }
                break;
            case 0:
                if (PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Three))
                {
                    AreadyActiveAll = true;
                }
                break;
        }

        // If the randomly checked pet is already active, use whichever of the two is still
        // inactive. When both are active no offer is shown and the method returns false.
        if (AreadyActiveAll)
        {
            if (!PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Three))
            {
                i = 0;
            }
            else if (!PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Two))
            {
                i = 1;
            }
            else
            {
                return false;
            }
        }
        // Blocks exit while the offer is open; Hide sets it back to true.
        PlayerDataMgr.Instance.IsAllowExit = false;
        Ts.onFinished.Clear();
        Mask.SetActive(true);
        Ts.PlayForward();

        IntroduceRoot.SetActive(true);
        xiaomei.SetActive(false);
        shengdanken.SetActive(false);
        shengui.SetActive(false);

        // i == 1 shows luche and i == 0 shows yugang, and only one pet object stays visible.
        if (i == 1)
        {
            yugang.SetActive(false);
            luche.SetActive(true);
            _CurrentPurchaseId = IntroduceId.Luche;
        }
        else
        {
            yugang.SetActive(true);
            luche.SetActive(false);
            _CurrentPurchaseId = IntroduceId.Yugang;
        }
        LQ.text = "购买";

        return true;

    }

    bool IntroduceCharacter()
    {
        // i is 0, 1 or 2, mapped to Peri, SantaClaus and Tortoise respectively.
        int i = UnityEngine.Random.Range(0, 3);
        bool AreadyActiveAll = false;
        switch (i)
        {
            case 0:
                if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Peri))
                {
                    AreadyActiveAll = true;
                }
                break;
            case 1:
                if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.SantaClaus))
                {
                    AreadyActiveAll = true;
                }
                break;
            case 2:
                if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))
                {
                    AreadyActiveAll = true;
                }
                break;
        }

        Debug.LogError("intrduce character ----------------||" + AreadyActiveAll + "|||||Id=" + i);

        // The fallback checks Tortoise, then SantaClaus, then Peri. Example: i = 0 with Peri
        // active and Tortoise locked gives i = 2, the shengui offer. With all three active the
        // method returns false.
        if (AreadyActiveAll)
        {
            if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))
            {
                i = 2;
            }
            else if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.SantaClaus))
            {
                i = 1;
            }
            else if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Peri))
            {
                i = 0;
            }
            else
            {
                return false;
            }
        }
        PlayerDataMgr.Instance.IsAllowExit = false;
        Ts.onFinished.Clear();
        Mask.SetActive(true);
        Ts.PlayForward();

        IntroduceRoot.SetActive(true);
        yugang.SetActive(false);
        luche.SetActive(false);


        // Exactly one character object is turned on, and the purchase id follows i.
        switch (i)
        {
            case 0:
                xiaomei.SetActive(true);
                shengdanken.SetActive(false);
                shengui.SetActive(false);
                _CurrentPurchaseId = IntroduceId.XiaoMei;

                break;
            case 1:
                shengdanken.SetActive(true);
                xiaomei.SetActive(false);
                shengui.SetActive(false);
                _CurrentPurchaseId = IntroduceId.Shengdan;
                break;
            case 2:
                shengui.SetActive(true);
                xiaomei.SetActive(false);
                shengdanken.SetActive(false);
                _CurrentPurchaseId = IntroduceId.Shengui;
                break;

        }

        LQ.text = "购买";

        return true;

    }



    /// <summary>
    /// Starts payment for the item on offer. Each case first checks that the item is still locked,
    /// so owned items start no payment. It also sets the buy number on RoleUpgradePetDataMgr before
    /// calling StartPay.
    /// </summary>
    public void Lingqu()
    {
        Debug.LogError("_CurrentPurchaseId ==============="+_CurrentPurchaseId);
        switch (_CurrentPurchaseId)
        {
            case IntroduceId.Luche:
                if (!PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Three))
                {
                    RoleUpgradePetDataMgr.Instance.CurrentPetBuyNo = 7;
                    PayMgr.Instance.StartPay(ProductNameType.Sleigh);
                }
                break;
            case IntroduceId.Shengdan:
                if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.SantaClaus))
                {
                    RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo = 0;
                    PayMgr.Instance.StartPay(ProductNameType.SantaZombie);
                }
                break;
            case IntroduceId.Shengui:
                if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))
                {
                    Debug.LogError("Startcefce   shen gui -------------");

                    RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo = 5;
                    PayMgr.Instance.StartPay(ProductNameType.RelayZombie);
                }
                break;
            case IntroduceId.XiaoMei:
                if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Peri))
                {
                    RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo = 2;
                    PayMgr.Instance.StartPay(ProductNameType.AiXiaoMei);
                }
                break;
            case IntroduceId.Yugang:
                if (!PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Two))
                {
                    RoleUpgradePetDataMgr.Instance.CurrentPetBuyNo = 6;
                    PayMgr.Instance.StartPay(ProductNameType.Bathtub);
                }
                break;
        }
       
    }

    /// <summary>
    /// Switches the button label to its purchased text. It does not close the panel.
    /// </summary>
    public void SetAreadyPurchased()
    {
        LQ.text = "已购买";
        
    }

    public void Quit()
    {
        // Replaces any earlier finish handlers with evt, so Hide runs once the reverse scale ends.
        Ts.onFinished.Clear();
        Ts.onFinished.Add(evt);
        Ts.PlayReverse();
        if (_CurrentType == IntroduceType.Character)
        {
            LowCharacterUseCnt = 0;
        }

        if (_CurrentType == IntroduceType.pet)
        {
            LowPetUseCnt = 0;
        }

        HasShow = false;

        // A zero timeScale means the game was paused, for example by IntroduceCharacterJieLi, so
        // play resumes through LocalPauseCtr.
        if (Time.timeScale == 0)
        {
            LocalPauseCtr.Instance.Continue();
        }
    }

    /// <summary>
    /// Runs only from the tween finish event and tears down what the pickers turned on.
    /// </summary>
    void Hide()
    {
        IntroduceRoot.SetActive(false);
        Mask.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;

        HasShow = false;
    }


    public void IntroduceCharacterJieLi()
    {
        // If the tortoise is already active, the character objects keep whatever state they had
        // before, and _CurrentPurchaseId is not changed.
        if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))
        {
            shengui.SetActive(true);
            xiaomei.SetActive(false);
            shengdanken.SetActive(false);
            _CurrentPurchaseId = IntroduceId.Shengui;
        }

        LQ.text = "购买";
        PlayerDataMgr.Instance.IsAllowExit = false;
        Ts.onFinished.Clear();
        Mask.SetActive(true);
        Ts.PlayForward();

        IntroduceRoot.SetActive(true);
        yugang.SetActive(false);
        luche.SetActive(false);
        
        // Stops game time and marks the game paused. Quit undoes this through LocalPauseCtr when
        // timeScale is still 0.
        Time.timeScale = 0;
        GameManger._CurrentGameState = GameState.GamePause;
    }
}
