/*
 * Keeps item counts and currencies in SPPrefs. Each read-only property reads its key with a
 * default of 0, and each Add or Minus method reads the current stored value and writes the new
 * total back. The private int fields only hold the last value written, and every read goes through
 * SPPrefs. Awake sets Instance and seeds gold, jewels and hearts on first run. The stamina members
 * share the "PlayerHearts" key with the heart count that Gift and PlayerDataMgr use.
 */
using UnityEngine;

public class ShopData : MonoBehaviour
{
    private int speedShoes;
    private int duns;
    private int tViruses;
    private int rViruses;
    private int virusPrototypes;
    private int relayBatons;
    private int coins;
    private int diamonds;
    private int staminas;
    public static ShopData Instance;
    public static bool IsInitShopData;
    private int goldNo;
    private int jewelNo;
    private int staminaNo;
    private static bool isInitShopData = false;
    public int SpeedShoes
    {
        get
        {
            return SPPrefs.GetInt("SpeedShoes", 0);
        }
    }
    public int Duns
    {
        get
        {
            return SPPrefs.GetInt("Duns", 0);
        }
    }
    public int TViruses
    {
        get
        {
            return SPPrefs.GetInt("TViruses", 0);
        }
    }
    public int RViruses
    {
        get
        {
            return SPPrefs.GetInt("RViruses", 0);
        }
    }
    public int VirusPrototypes
    {
        get
        {
            return SPPrefs.GetInt("VirusPrototypes", 0);
        }
    }
    public int RelayBatons
    {
        get
        {
            return SPPrefs.GetInt("RelayBatons", 0);
        }
    }
    public int Coins
    {
        get
        {
            return SPPrefs.GetInt("Coins", 0);
        }
    }
    public int Diamonds
    {
        get { return SPPrefs.GetInt("Diamonds", 0); }
    }
    public int Staminas
    {
        get { return SPPrefs.GetInt("PlayerHearts", 0); }
    }
    public void InitShopData()
    {
        if (!isInitShopData)
        {
        }
    }
    /// <summary>
    /// Each part goes through its own Add method, so a count of zero or less for any item is
    /// skipped.
    /// </summary>
    public void AddSuperBigGiftBag(int speedShoeNum, int dun, int tVirus, int rVirus, int virusPrototype, int relayBaton, int coins)
    {
        AddSPeedShoe(speedShoeNum);
        AddDun(dun);
        AddTVirus(tVirus);
        AddRVirus(rVirus);
        AddVirusPrototype(virusPrototype);
        AddRelayBaton(relayBaton);
        // AddCoins reloads Coins from SPPrefs, so coins are still added only once. For example,
        // with 10 stored and coins 5, the field becomes 15, then AddCoins reads 10 and writes 15.
        this.coins = this.Coins + coins;
        AddCoins(coins);
    }
    public void AddSPeedShoe(int num)
    {
        // Counts of zero or less are ignored, so Add methods only ever raise a stored value.
        if (num <= 0)
        {
            return;
        }
        speedShoes = this.SpeedShoes + num;
        SPPrefs.SetInt("SpeedShoes", speedShoes);
    }
    public void AddDun(int num)
    {
        if (num <= 0)
        {
            return;
        }
        this.duns = this.Duns + num;
        SPPrefs.SetInt("Duns", this.duns);
    }
    public void AddRVirus(int num)
    {
        if (num <= 0)
        {
            return;
        }
        this.rViruses = this.RViruses + num;
        SPPrefs.SetInt("RViruses", this.rViruses);
    }
    public void AddTVirus(int num)
    {
        if (num <= 0)
        {
            return;
        }
        this.tViruses = this.TViruses + num;
        SPPrefs.SetInt("TViruses", this.tViruses);
    }
    public void AddRelayBaton(int num)
    {
        if (num <= 0)
        {
            return;
        }
        this.relayBatons = this.RelayBatons + num;
        SPPrefs.SetInt("RelayBatons", this.relayBatons);
    }
    public void AddVirusPrototype(int num)
    {
        if (num <= 0)
        {
            return;
        }
        this.virusPrototypes = this.VirusPrototypes + num;
        SPPrefs.SetInt("VirusPrototypes", this.virusPrototypes);
    }
    public void AddDiamondNum(int num)
    {
        if (num <= 0)
        {
            return;
        }
        this.diamonds = this.Diamonds + num;
        SPPrefs.SetInt("Diamonds", this.diamonds);
    }
    public void AddCoins(int num)
    {
        if (num <= 0)
        {
            return;
        }
        this.coins = this.Coins + num;
        SPPrefs.SetInt("Coins", this.coins);
    }
    public void AddStaminaNum(int num)
    {
        if (num <= 0)
        {
            return;
        }
        this.staminas = this.Staminas + num;
        SPPrefs.SetInt("PlayerHearts", this.staminas);
    }
    /// <summary>
    /// Returns false and leaves the balance unchanged when num is larger than the stored coins.
    /// Only this upper bound is checked, so a negative num raises the balance: 10 coins with num -5
    /// gives 15.
    /// </summary>
    public bool MinusCoins(int num)
    {
        if (num > this.Coins)
        {
			return false;
        }
        this.coins = this.Coins - num;
        SPPrefs.SetInt("Coins", this.coins);
        return true;
    }
    public bool MinusDiamonds(int num)
    {
		if (num > this.Diamonds)
		{
			return false;
		}
        this.diamonds = this.Diamonds - num;
        SPPrefs.SetInt("Diamonds", this.diamonds);
        return true;
    }
    public bool MinusVirusPrototype(int num)
    {
		if (num > this.VirusPrototypes)
		{
			return false;
		}

        this.virusPrototypes = this.VirusPrototypes - num;
        SPPrefs.SetInt("VirusPrototypes", this.virusPrototypes);
        return true;
    }
    /// <summary>
    /// Instance is set first so other scripts can use it. Seeding runs here so the default values
    /// exist before any Start reads them.
    /// </summary>
    void Awake()
    {
        Instance = this;
        initShopData();
    }
	// Use this for initialization
	void Start ()
    {
        
	}
    public int GoldNo
    {
        get
        {
            return SPPrefs.GetInt("Gold", 0);
        }
    }
    public int JewelNo
    {
        get
        {
            return SPPrefs.GetInt("Jewel", 0);
        }
    }
    public int StaminaNo
    {
        get
        {
            return SPPrefs.GetInt("PlayerHearts", 0);
        }
    }
    public void AddGold(int num)
    {
        if (num <= 0)
        {
            return;
        }

        this.goldNo = this.GoldNo + num;
        SPPrefs.SetInt("Gold", goldNo);
    }
    public bool SubtractGold(int num)
    {
        if (num > this.GoldNo)
        {
            return false;
        }
        this.goldNo = this.GoldNo - num;
        SPPrefs.SetInt("Gold", goldNo);
        return true;
    }
    public void AddJewel(int num)
    {
        if (num <= 0)
        {
            return;
        }

        this.jewelNo = this.JewelNo + num;
        SPPrefs.SetInt("Jewel", jewelNo);
    }
    public bool SutractJewel(int num)
    {
        if (num > this.JewelNo)
        {
            return false;
        }
        this.jewelNo = this.JewelNo - num;
        SPPrefs.SetInt("Jewel", jewelNo);
        return true;
    }
    /// <summary>
    /// After writing, this copies the stored value into PlayerDataMgr.PlayerHearts. SutractStamina
    /// writes only to SPPrefs.
    /// </summary>
    public void AddStamina(int num)
    {
        if (num <= 0)
        {
            return;
        }
        
        this.staminaNo = this.StaminaNo + num;
        SPPrefs.SetInt("PlayerHearts", staminaNo);
        PlayerDataMgr.PlayerHearts = SPPrefs.GetInt("PlayerHearts", 0);
    }
    public bool SutractStamina(int num)
    {
        if (num > this.StaminaNo)
        {
            return false;
        }
        this.staminaNo = this.StaminaNo - num;
        SPPrefs.SetInt("PlayerHearts", staminaNo);
        return true;
    }
    /// <summary>
    /// A missing "Gold" key marks a first run, and only then are 1000 gold, 100 jewels and 5 hearts
    /// written. If "Gold" exists, the other two keys are left as they are.
    /// </summary>
    private void initShopData()
    {
        if(!SPPrefs.HasKey("Gold"))
        {
            SPPrefs.SetInt("Gold", 1000);
            SPPrefs.SetInt("Jewel", 100);
            SPPrefs.SetInt("PlayerHearts", 5);
        }
    }
}
