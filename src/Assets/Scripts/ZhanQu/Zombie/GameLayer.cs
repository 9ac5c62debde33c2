using UnityEngine;

/// <summary>
/// Unity layer indices, valid from 0 to 31. Masks need 1 &lt;&lt; value.
/// </summary>
public class GameLayer  {
    /// <summary>
    /// Unassigned, so 0.
    /// </summary>
    public	 static int DefaultLayer;
	public	 static int PlayerLayer	=	9;
	public	 static int KulouLayer	=	10;
	/// <summary>
	/// 僵尸层级
	/// </summary>
	public	 static int ZombieLayer	=	14;
	public	 static int ObsLayer		=	16;
	/// <summary>
	/// 碰撞检测子弹和地面
	/// </summary>
	public	 static int BulletLayer	=	21;
	/// <summary>
	/// 磁铁层级
	/// </summary>
	public	 static int MagnetObj	=	26;
	/// <summary>
	/// 地面层级
	/// </summary>
	public	 static  int Ground  = 22;
	/// <summary>
	/// 护盾层级
	/// </summary>
	public	 static int Armor = 27;



	/// <summary>
	/// 人类层级
	/// </summary>
	public   static int HumainLayer = 15;
	/// <summary>
	/// 警察僵尸层级
	/// </summary>
	public   static int PoliceLayer = 18;
	/// <summary>
	/// 商人僵尸层级
	/// </summary>
	public   static int MerchantLayer = 27;
	/// <summary>
	/// 矿工僵尸层级
	/// </summary>
	public   static int MinerLayer = 28;
	/// <summary>
	/// 流氓僵尸层级
	/// </summary>
	public   static int RuffianLayer = 29;
	/// <summary>
	/// 士兵僵尸层级
	/// </summary>
	public   static int SoldierLayer = 30;
	/// <summary>
	/// 土著僵尸层级
	/// </summary>
	public   static int TuZhuLayer = 31;
	
}
