/*
 * Each activation picks a level-dependent number of slots at random and swaps their ObjList object
 * for the matching ObjListObsHole object, showing the rest normally. Every frame afterwards, while
 * any listed AIMgr mode is enabled, the ObjListGai entry is shown over each hidden slot; otherwise
 * all ObjListGai entries are hidden. The three lists are matched by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomObj : MonoBehaviour {
	public List<GameObject>ObjList =new List<GameObject>();
    public List<GameObject> ObjListGai = new List<GameObject>();
    public List<GameObject> ObjListObsHole = new List<GameObject>();
    void Update()
    {
        if(AIMgr.Instance.FastFowardAI.enabled
            || AIMgr.Instance.FastRollAI.enabled
            || AIMgr.Instance.DeathRunAI.enabled
            || AIMgr.Instance.FastWingAI.enabled
            || AIMgr.Instance.FastRun.enabled
            ||AIMgr.Instance.PoliceEnergeAI.enabled
            ||AIMgr.Instance.AXMEnergeAI.enabled
            ||AIMgr.Instance.STEnergeAI.enabled
            ||AIMgr.Instance.QingEnergeAI.enabled
            ||AIMgr.Instance.GuiEnergeAI.enabled
            ||AIMgr.Instance.Rainbow.enabled
			||AIMgr.Instance.UnderRunAI.enabled
            ||AIMgr.Instance.MultiBodyAI.enabled
			||AIMgr.Instance.FeibiaoAI.enabled
           )
        {
            // Indexes ObjList with ObjListGai's count, so ObjList needs at least as many entries
            // as ObjListGai.
            for (int i = 0; i < ObjListGai.Count; i++)
            {
                if (!ObjList[i].activeSelf)
                {
                    ObjListGai[i].SetActive(true);
                }

            }
        }
        else
        {
            for (int i = 0; i < ObjListGai.Count; i++)
            {
                if (ObjListGai[i].activeSelf)
                {
                    ObjListGai[i].SetActive(false);
                }

            }
        }
    }
	void OnEnable () {
	    // GameLevel 1, 2 or 3 picks that many slots; any other level picks 3.
	    switch(GameManger.Instance.GameLevel)
		{
		case 1:
                randomShow(1);
			break;
		case 2:
            randomShow(2);
			break;
		case 3:
            randomShow(3);
			break;
        default:
            randomShow(3);
            break;
		}
	}
    private void randomShow(int num)
    {
        List<int> temp = RandomGet_N_X(ObjList.Count,num);
        for (int i = 0; i < ObjList.Count; i++)
        {
            ObjList[i].SetActive(true);
            ObjListObsHole[i].SetActive(false);
        }
        for (int i = 0; i < temp.Count; i++)
        {
            ObjList[temp[i]].SetActive(false);
            ObjListObsHole[temp[i]].SetActive(true);
        }
    }
	/// <summary>
	/// Returns X distinct indices from 0..N-1 in ascending order by removing N-X random ones; for
	/// example, N 5 and X 2 might leave [1, 4], and X of N or more returns all N.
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
}
