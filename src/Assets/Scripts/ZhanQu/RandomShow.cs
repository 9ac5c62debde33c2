/*
 * Shows Ran1, Ran2 or both, each with equal chance, on every activation.
 */
using UnityEngine;

public class RandomShow : MonoBehaviour {
	public GameObject Ran1,Ran2;
	void OnEnable () {
	   // The values 1 to 99 give each remainder 33 times.
	   int a=  Random.Range(1,100)%3;
		if(a==1)
		{
			Ran1.SetActive(true);
			Ran2.SetActive(false);
		}
		else if(a==2)
		{
			Ran1.SetActive(false);
			Ran2.SetActive(true);
		}
		else//a=0
		{
			Ran1.SetActive(true);
			Ran2.SetActive(true);
		}
	}
	
}
