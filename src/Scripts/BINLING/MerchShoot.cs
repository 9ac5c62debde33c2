/*
 * Drives a robot that fires and then explodes. Start schedules ShowBom after 4 seconds and doubles
 * the walk_forward animation speed. Because L_Dir is set to 1, Start takes the ShowFire coroutine
 * path rather than ShowWang. ShowBom reveals the bomb, hides the robot, plays the blast sound and
 * destroys the object about 1.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class MerchShoot : MonoBehaviour {

    public GameObject Bomb;
    public GameObject RobotObj;
    public GameObject ShootObj;
    public GameObject ShootPos;

    private InteractiveCloth ShootCloth;

    public Animation anim;

    public wang ClothWang;


    public GameObject FireObj;
    public Transform FirePt1;
    public Transform FirePt2;

	// Use this for initialization
	void Start () {	
        Invoke("ShowBom",4F);
        anim["walk_forward"].speed = 2;

        int L_Dir = 1;
        if (L_Dir == 0)
        {
            Invoke("ShowWang",0.1F);
        }
        else
        {
            StartCoroutine("ShowFire");
        }
	}

    void RoandomChooseSide()
    {
        // Random.Range(1, 10) returns 1 to 9. The odd values 1, 3, 5, 7 and 9 face 90 degrees and
        // the even values 2, 4, 6 and 8 face -90 degrees, so the sides are picked five to four.
        int Dir = Random.Range(1, 10) % 2;
        if (Dir == 1)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowBom()
    {
        Bomb.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect);
        RobotObj.SetActive(false);
        Invoke("IDestory",1);
    }

    public void ShowWang()
    {
        ClothWang.ShowWang();
    }

    void IDestory()
    {
        Destroy(gameObject, 0.1F);
    }

    void Shoot()
    {
       
    }
    /// <summary>
    /// After one second, each round spawns one FireObj copy at FirePt1 and one at FirePt2 and calls
    /// StartAmin on each. There are three rounds, 0.05 seconds apart.
    /// </summary>
    IEnumerator ShowFire()
    {
        int cnt = 0;
        yield return new WaitForSeconds(1F);
        while(gameObject != null && cnt <3)
        {
             // While the game is paused, dead or reviving, or the under-run AI is on, the
             // coroutine waits one frame without counting a round, so firing resumes where it
             // stopped.
             if (GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie || GameManger._CurrentGameState == GameState.GameRevive||AIMgr.Instance.UnderRunAI.enabled)
             {
                 yield return 1;
             }
             else
             {
                 if (FireObj != null)
                 {
                     GameObject gos = Instantiate(FireObj, FirePt1.position, FirePt1.rotation) as GameObject;
                     gos.SetActive(true);
                     gos.SendMessage("StartAmin");

                     GameObject gos1 = Instantiate(FireObj, FirePt2.position, FirePt2.rotation) as GameObject;
                     gos1.SetActive(true);
                     gos1.SendMessage("StartAmin");
                     cnt++;
                 }
                 yield return new WaitForSeconds(0.05F); 
             }
        }
   
    }


}
