/*
 * Plays random animation sequences on a turtle and handles its death. Jump and Roll each start
 * Roll at once and queue a second clip and a run clip, and RandomOcurr picks between them.
 * TurtleDie spawns a death effect, plays a sound, hides the renderer object and destroys the
 * turtle after one second.
 */
using UnityEngine;

public class TurtleSingle : MonoBehaviour {

	public Animation anim;
	public GameObject DieEff;
	public GameObject Render;

	public void Jump()
	{
		anim.CrossFadeQueued("Roll",0.3F,QueueMode.PlayNow);
		anim.CrossFadeQueued("Jump",0.3F,QueueMode.CompleteOthers);
		int I=Random.Range(1,3);
		string S="MtRun"+I;
		anim.CrossFadeQueued(S,0.3F,QueueMode.CompleteOthers);
	}

	public void Roll()
	{
		anim.CrossFadeQueued("Roll",0.3F,QueueMode.PlayNow);
		anim.CrossFadeQueued("Roll",0.2F,QueueMode.CompleteOthers);
		int I=Random.Range(1,3);
		string S="MtRun"+I;
		anim.CrossFadeQueued(S,0.3F,QueueMode.CompleteOthers);
	}

	public void  RandomRun()
	{
		int I=Random.Range(1,3);
		string S="MtRun"+I;
		anim.CrossFadeQueued(S,0.3F,QueueMode.PlayNow);
	}
	void OnEnable()
    {
    }

	public void RandomOcurr()
	{
		int I=Random.Range(1,3);
		if(I==1)
		{
			Jump();
		}else
		{
			Roll();
		}
	}

	public void TurtleDie()
	{
		StopAllCoroutines();
		GameObject go=Instantiate(DieEff)as GameObject;
		go.transform.parent=transform;
		go.transform.localScale=Vector3.one*0.11f;
		go.transform.localPosition = new Vector3(0f,0.09f,0f);
		SoundManager.Instance.PlayOneShot(EffectMusicType.Smook,0);
		Render.SetActive(false);
		Destroy(gameObject,1f);

	}
}
