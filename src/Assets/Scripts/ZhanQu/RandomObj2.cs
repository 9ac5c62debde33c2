/*
 * Two seconds after activation, picks RandomCnt of the ObsPosPt points at random and spawns a
 * Resources prefab at each, one every 0.1 seconds. The ObsObjTypeList entry with the same index
 * names each prefab. The chosen points and types reach the SetNPCC coroutine through _posList and
 * _typeList. Spawned objects sit under tempParent with the configured scale and rotation, and
 * OnDisable destroys every child of tempParent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RandomObj2 : MonoBehaviour {
    public Transform tempParent;
    public List<int> ObsObjTypeList = new List<int>();
    public List<Transform> ObsPosPt = new List<Transform>();
    public Vector3 Npc_Md_Scale;
    public Vector3 MdRoate;
    [SerializeField]
    private int RandomCnt = 3;
    private List<Transform> _posList = new List<Transform>();
    private List<int> _typeList = new List<int>();

    void OnEnable()
    {
        Invoke("AOnEnable",2.0f);
    }
    void AOnEnable()
    {
        List<int> index = RandomGet_N_X(ObsPosPt.Count, RandomCnt);
        List<Transform> posList = new List<Transform>();
        List<int> typeList = new List<int>();
        for(int i =0 ; i <index.Count;i++)
        {
            int temp = index[i];
            posList.Add(ObsPosPt[temp]);
            typeList.Add(ObsObjTypeList[temp])      ;  
        }
        setNPC(posList,typeList);
    }
    IEnumerator SetNPCC()
    {
        string path = "NPC/";
        string filePath = string.Empty;
        for (int i = 0; i < _posList.Count; i++)
        {
            // A type value of 3, for example, loads the prefab at NPC/3.
            filePath = path + _typeList[i].ToString();
            GameObject obj = null;
			obj = GameObject.Instantiate(Resources.Load(filePath), _posList[i].position, Quaternion.identity) as GameObject;
            obj.transform.parent = tempParent;
            Vector3 TEMP = Npc_Md_Scale;
            // Scale and rotation are set after parenting, so both are relative to tempParent.
            obj.transform.localScale = TEMP;
            obj.transform.localRotation =Quaternion.Euler(MdRoate);
           
            yield return new WaitForSeconds(0.1f);
        }
    }
    void setNPC(List<Transform> posList, List<int> typeList)
    {
        _posList = posList;
        _typeList = typeList;
        this.StartCoroutine("SetNPCC");
    }


	/// <summary>
	/// Same picker as in RandomObj: keeps RandomCnt indices, or all of them when there are fewer
	/// points.
	/// </summary>
	public List<int> RandomGet_N_X(int N,int X)
    {
        List<int> a = new List<int>(N);
        //初始化数组a
        for (int i = 0; i < N; i++)
        {
            a.Add(i);
        }
        for (int j = 0; j < N-X; j++)
        {
            int index = Random.Range(0,a.Count);
            a.RemoveAt(index);
        }
        return a;
    }
    void OnDisable()
    {
        foreach (Transform child in tempParent)
        {
            Destroy(child.gameObject);
        }

    }
}
