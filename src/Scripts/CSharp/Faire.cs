using UnityEngine;

public class Faire : MonoBehaviour
{
	public  Animation FlyFaireAnim;

    public  Animation WingAnim;

    public AnimationClip WingFlyclip;

    public AnimationClip Flyclip;
	// Use this for initialization
	void Start ()
	{
		// Set the speed on the clip's state before playing it: the body moves at a quarter speed
		// and the wings at 2.5 times.
		FlyFaireAnim [Flyclip.name].speed=0.25f;
		FlyFaireAnim.Play (Flyclip.name);

        WingAnim[WingFlyclip.name].speed = 2.5f;
		WingAnim.Play (WingFlyclip.name);
    }
	
	// Update is called once per frame
	void Update ()
	{

	}
}
