/*
 * On each activation, shows one random obstacle group and, at difficulty level 1, one random
 * level-1 layout. Both pickers hide every candidate first, then activate the chosen one with its
 * children and grandchildren; deeper descendants keep whatever active state they had.
 */
using UnityEngine;

public class PlayLevelMgr : MonoBehaviour {
	public Transform[] Leve1RandomTs;
	public Transform[] Leve2RandomTs;
	public Transform[] Leve3RandomTs;
	public Transform[] GroupObs;
	// Use this for initialization
	void Start () {
	}
	void OnEnable()
	{
		RandomGroup();
		// Only level 1 does anything; levels 2, 3 and any other value leave the three layout
		// arrays as they are.
		switch(CellMgr.DiffCultLevel)
		{
		case 1:
			if(Leve1RandomTs.Length>0)
			{
				EnableLevel1();
			}
			break;
		case 2:
			break;
		case 3:
			break;
		}
    }
    void RandomGroup()
    {
        if (GroupObs.Length > 0)
        {
            foreach (Transform t in GroupObs)
            {
                t.gameObject.SetActive(false);

            }
            // Random.Range with ints excludes the maximum, so index runs from 0 to Length-1.
            int index = Random.Range(0, GroupObs.Length);
            foreach (Transform t in GroupObs[index])
            {
                t.gameObject.SetActive(true);
                foreach (Transform e in t)
                {
                    e.gameObject.SetActive(true);
                }
            }
            GroupObs[index].gameObject.SetActive(true);
        }
    }
	void EnableLevel1()
	{
		foreach(Transform t in Leve1RandomTs)
		{
			t.gameObject.SetActive(false);
		}
		foreach(Transform t in Leve2RandomTs)
		{
			t.gameObject.SetActive(false);
		}
		foreach(Transform t in Leve3RandomTs)
		{
			t.gameObject.SetActive(false);
		}
		int index = Random.Range(0, Leve1RandomTs.Length);
		Leve1RandomTs[index].gameObject.SetActive(true);
		foreach(Transform t in Leve1RandomTs[index].transform)
		{
			t.gameObject.SetActive(true);
            foreach(Transform e in t)
            {
                e.gameObject.SetActive(true);
            }
		}
	}
}
