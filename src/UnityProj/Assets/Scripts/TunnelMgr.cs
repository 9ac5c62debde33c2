/*
 * Shows one tunnel road variant at a time. SetRoadType hides all nine road transforms and the
 * entrance marker, turns the marker back on, enables the variant for the given type and records
 * that type in mTunneltype. Every transform field must be assigned, since hiding touches each one.
 */
using UnityEngine;
/// <summary>
/// 隧道管理，修改TunnelMgr的disableAll()，可修改不同类型的地图隧道
/// </summary>
public class TunnelMgr : MonoBehaviour
{
	public Transform Road1_To_T;
	public Transform Road2_To_T;
	public Transform Road3_To_T;
	public Transform Road4_To_T;

	public Transform RoadT_To_1;
	public Transform RoadT_To_2;
	public Transform RoadT_To_3;
	public Transform RoadT_To_4;
	
	
	public Transform RoadT_Normol;
	
	//隧道入口处的报警灯
	
	public Transform TunnelStart;
	
	public TunnleType mTunneltype;
    /// <summary>
    /// 不激活不同地形的隧道
    /// </summary>
	private void DisActiveAllTunnleRoads()
	{
		Road1_To_T.gameObject.SetActive(false);
		Road2_To_T.gameObject.SetActive(false);
		Road3_To_T.gameObject.SetActive(false);
		Road4_To_T.gameObject.SetActive(false);

		RoadT_To_1.gameObject.SetActive(false);
		RoadT_To_2.gameObject.SetActive(false);
		RoadT_To_3.gameObject.SetActive(false);
		RoadT_To_4.gameObject.SetActive(false);
		
		RoadT_Normol.gameObject.SetActive(false);
		TunnelStart.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnEnable()
	{
	}
    /// <summary>
    /// 根据TunnleType类型激活对应的隧道
    /// </summary>
	public void SetRoadType(TunnleType type)
	{
        Debug.LogError("type = " + type);
		DisActiveAllTunnleRoads();
		// The entrance marker stays on for every type except T_T.
		TunnelStart.gameObject.SetActive(true);
		switch (type)
		{
			case TunnleType.S1_T:
			    Road1_To_T.gameObject.SetActive(true);
				break;
			case TunnleType.S2_T:
			    Road2_To_T.gameObject.SetActive(true);
				break;
			case TunnleType.S3_T:
			    Road3_To_T.gameObject.SetActive(true);
				break;
			case TunnleType.S4_T:
			    Road4_To_T.gameObject.SetActive(true);
				break;
				
				// TtoS
			case  TunnleType.T_S1 :
			    RoadT_To_1.gameObject.SetActive(true);
				break;
			case  TunnleType.T_S2 :
			    RoadT_To_2.gameObject.SetActive(true);
				break;
			case  TunnleType.T_S3 :
			    RoadT_To_3.gameObject.SetActive(true);
				break;
			case  TunnleType.T_S4 :
			    RoadT_To_4.gameObject.SetActive(true);
				break;
				
				//TtoT
			case  TunnleType.T_T :
			    RoadT_Normol.gameObject.SetActive(true);
				// Tunnel-to-tunnel needs no entrance marker, so it is hidden again.
				TunnelStart.gameObject.SetActive(false);
				break;
				
		 // An unlisted type leaves only the entrance marker showing.
		 default:
				break;
		}
		// Stored even for an unlisted type, so mTunneltype always reflects the last call.
		mTunneltype = type;
	}
}
