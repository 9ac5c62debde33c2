/*
 * On each activation, hides every RandomTs entry and shows one picked at random; does nothing when
 * the array is empty.
 */
using UnityEngine;

public class RandomLanScape : MonoBehaviour {
	public Transform[] RandomTs;
	void OnEnable () {
		if(RandomTs.Length <= 0)return;
        foreach(Transform t in RandomTs)
        {
            t.gameObject.SetActive(false);
        }
        int index = Random.Range(0, RandomTs.Length);
        RandomTs[index].gameObject.SetActive(true);
	}
}
