/*
 * Animation hooks for a spawned turtle. ShowLAttack, ShowRAttack and ShowMAttack each play their
 * own clip at 0.4 speed. JumpRoll queues Roll, Jump and then MtRun2 on TTAnim.
 */
using UnityEngine;

public class Turtle : MonoBehaviour
{
	public Animation _Anim;
	public Animation TTAnim;
	public void ShowLAttack()
	{
		_Anim.Play("Tt1");
		_Anim["Tt1"].speed = 0.4f;
	}

	public void ShowRAttack()
	{
		_Anim.Play("Tt2");
		_Anim["Tt2"].speed = 0.4f;
	}
	
	public void ShowMAttack()
	{
		_Anim.Play("Tt3");
		_Anim["Tt3"].speed = 0.4f;
	}

    public void JumpRoll() {
        // PlayNow starts Roll at once, and each CompleteOthers clip waits until the earlier ones
        // finish.
        TTAnim.CrossFadeQueued("Roll",0.3f,QueueMode.PlayNow,PlayMode.StopAll);
        TTAnim.CrossFadeQueued("Jump",0.3f,QueueMode.CompleteOthers,PlayMode.StopAll);
        TTAnim.CrossFadeQueued("MtRun2",0.3f,QueueMode.CompleteOthers,PlayMode.StopAll);
    }
}
