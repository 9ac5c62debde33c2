/*
 * Spawns the in-race UI effects. Start waits until Loading reports finished, then pre-fills a pool
 * of two coin particle effects under the player's gold storage. ShowGoldAdd takes one effect from
 * that pool and plays it above the current player with a coin sound. The other methods instantiate
 * prefabs: a chest that rises and shrinks through a clip built in code, a reward effect, and
 * floating open/close and damage labels. Each label is mapped from a world point onto the UI
 * camera, parented under DamageLabelRoot and offset at random.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMgr : MonoBehaviour
{
    public static UIMgr Instance;

    private void Awake() { Instance = this; }
    /// <summary>
    /// Start runs as a coroutine, yielding once per frame until loading finishes. The pool is only
    /// filled after that, because it depends on PlayerManager's GoldStorage.
    /// </summary>
    IEnumerator Start()
    {
        while (!Loading.Instance.LoadFinished)
        {
            yield return 0;
        }
        int tmpi = 0;
        while (tmpi < 2)
        {
            GameObject tmpTips = Instantiate(Resources.Load("SpecialEffects/jinbi")) as GameObject;
            tmpTips.transform.parent = PlayerManager.Instance.GoldStorage.transform;
            GoldPool.Enqueue(tmpTips);
            tmpi++;
        }
    }

    public UILabel TimeCntLabel;
    public UILabel DeathRunLabel;




    /// <summary>
    /// ShowGoldAdd takes effects from the front of this queue and creates a new one whenever it is
    /// empty.
    /// </summary>
    public Queue<GameObject> GoldPool = new Queue<GameObject>();

    public void ShowGoldAdd(Transform tran)
    {
        // An empty queue gets exactly one new effect, since the count goes from 0 to 1 and the
        // loop ends.
        while (GoldPool.Count <= 0)
        {
            GameObject tmp = Instantiate(Resources.Load("SpecialEffects/jinbi")) as GameObject;
            tmp.transform.parent = PlayerManager.Instance.GoldStorage.transform;
            GoldPool.Enqueue(tmp);
        }

        GameObject go = GoldPool.Dequeue();
        // Positioned 7 units above the current player in world space.
        go.transform.position = PlayerManager.Instance.CurrentPlayerinfo.transform.position + Vector3.up * 7;
        selfdisable tmp2 = go.GetComponent<selfdisable>();
        // Re-enables selfdisable on each reuse before the particles play.
        tmp2.enabled = true;
        ParticleSystem tmpp = go.GetComponent<ParticleSystem>();

        SoundManager.Instance.PlayOneShot(EffectMusicType.Coins, 0);
        tmpp.Play();
    }


    public Camera LocalCam;
    public Transform DamageLabelRoot;

    /// <summary>
    /// 生成金币动态效果的动作
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="xPos">位置</param>
    /// <param name="isLeft">抛洒的方向</param>
    private void createAnimaForGold(Transform tran, float xPos, bool isLeft = true)
    {
        //配置金币抛洒动态效果
        float mLength = 1.4f;
        // Integer Random.Range excludes its upper bound. So randPosX is 0.5 to 0.9 and randPosY is
        // 0.9 to 1.1, in steps of 0.1.
        float randPosX = (float)Random.Range(5, 10) / 10;
        float randPosY = (float)Random.Range(9, 12) / 10;

        if (isLeft) randPosX = -randPosX;
        // Reuses an existing Animation component, otherwise adds one.
        Animation anim = tran.GetComponent<Animation>();
        if (!anim)
        {
            anim = (Animation)tran.gameObject.AddComponent<Animation>();
        }
        // Keys fall at 0, 0.7 and 1.4 s. Example: with randPosX -0.7 and xPos 2, x moves 2 → 1.65
        // → 0.95.
        AnimationCurve xCurve = new AnimationCurve();
        xCurve.AddKey(0f * mLength, 0f * randPosX + xPos);
        xCurve.AddKey(0.5f * mLength, 0.5f * randPosX + xPos);
        xCurve.AddKey(1f * mLength, 1.5f * randPosX + xPos);
        AnimationCurve yCurve = new AnimationCurve();
        // Arc that peaks at 11.5·randPosY at 0.77 s and ends at -randPosY.
        yCurve.AddKey(0f * mLength, 1f * randPosY);
        yCurve.AddKey(0.25f * mLength, 8f * randPosY);
        yCurve.AddKey(0.55f * mLength, 11.5f * randPosY);
        yCurve.AddKey(0.85f * mLength, 8f * randPosY);
        yCurve.AddKey(1f * mLength, -1f * randPosY);
        AnimationCurve zCurve = new AnimationCurve();
        zCurve.AddKey(0f * mLength, 3f);
        zCurve.AddKey(1f * mLength, 3f);
        AnimationCurve sXCurve = new AnimationCurve();
        // All three axes scale together: 0.4 up to 1 at 0.42 s, then down to 0.3.
        sXCurve.AddKey(0f * mLength, 0.4f);
        sXCurve.AddKey(0.3f * mLength, 1f);
        sXCurve.AddKey(1f * mLength, 0.3f);
        AnimationCurve sYCurve = new AnimationCurve();
        sYCurve.AddKey(0f * mLength, 0.4f);
        sYCurve.AddKey(0.3f * mLength, 1f);
        sYCurve.AddKey(1f * mLength, 0.3f);
        AnimationCurve sZCurve = new AnimationCurve();
        sZCurve.AddKey(0f * mLength, 0.4f);
        sZCurve.AddKey(0.3f * mLength, 1f);
        sZCurve.AddKey(1f * mLength, 0.3f);

        AnimationClip clip = new AnimationClip();
        // An empty path makes each curve drive this object's own Transform.
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", xCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", yCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", zCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", sXCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", sYCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", sZCurve);

        anim.playAutomatically = false;
        anim.AddClip(clip, "GoldAnim");

        anim["GoldAnim"].speed = 1;
        // The clip is added as "GoldAnim" and looked up by that name. PlayNow starts it at once
        // with a 0.2 s fade.
        anim.CrossFadeQueued("GoldAnim", 0.2f, QueueMode.PlayNow);
    }


    /// <summary>
    /// Over the 1.6 s clip, local y rises from 1.5 to 3.8 and scale shrinks from 0.8 to 0.2. Speed
    /// 2 makes it play in about 0.8 s.
    /// </summary>
    private void createAnimaForBaoXiang(Transform tran)
    {
        float mLength = 1.6f;

        Animation anim = tran.GetComponent<Animation>();
        if (!anim)
        {
            anim = (Animation)tran.gameObject.AddComponent<Animation>();
        }
        AnimationCurve yCurve = new AnimationCurve();
        yCurve.AddKey(0f * mLength, 1.5f);
        yCurve.AddKey(1f * mLength, 3.8f);

        AnimationCurve sXCurve = new AnimationCurve();
        sXCurve.AddKey(0f * mLength, 0.8f);
        sXCurve.AddKey(1f * mLength, 0.2f);
        AnimationCurve sYCurve = new AnimationCurve();
        sYCurve.AddKey(0f * mLength, 0.8f);
        sYCurve.AddKey(1f * mLength, 0.2f);
        AnimationCurve sZCurve = new AnimationCurve();
        sZCurve.AddKey(0f * mLength, 0.8f);
        sZCurve.AddKey(1f * mLength, 0.2f);

        AnimationClip clip = new AnimationClip();
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", yCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", sXCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", sYCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", sZCurve);

        anim.playAutomatically = false;
        anim.AddClip(clip, "BaoXiang");

        anim["BaoXiang"].speed = 2;
        anim.CrossFade("BaoXiang");
    }

    /// <summary>
    /// 显示掉落的宝箱信息
    /// </summary>
    /// <param name="tran"></param>
    public void ShowBaoXiangAdd(Transform tran)
    {

        // The argument is replaced, so the chest always attaches to the current player.
        tran = PlayerManager.Instance.CurrentPlayerinfo.transform;

        GameObject tmp = (GameObject)Instantiate(Resources.Load("LoadPfb/BaoXiang"), Vector3.zero, Quaternion.identity);
        tmp.transform.parent = tran;
        tmp.transform.localPosition = new Vector3(tran.localPosition.x, 0.2f, tran.localPosition.z);
        tmp.transform.localScale = Vector3.one;
        tmp.gameObject.SetActive(true);
        // The clip then drives the chest's local y and scale, overriding the values just set.
        createAnimaForBaoXiang(tmp.transform);
    }
    /// <summary>
    /// 显示奖励特效
    /// </summary>
    public void DisplaySpecialEffectAfterGetBaoXiang()
    {
        GameObject gobj = (GameObject)Instantiate(Resources.Load("SpecialEffects/virtical"));
        gobj.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
        // Placed as a child of the player at local height 0.25 and scale 0.15.
        gobj.transform.localPosition = new Vector3(0, 0.25f, 0);
        gobj.transform.localScale = Vector3.one * 0.15f;
        gobj.SetActive(true);
    }
    /// <summary>
    /// 显示僵尸开合UI动作
    /// </summary>
    /// <param name="worldPos"></param>
    /// <param name="State"></param>
    public void ShowZombieOpenAndColse(Vector3 worldPos, int State)
    {
        
        GameObject tmpl = (GameObject)Instantiate(Resources.Load("LoadPfb/ShouHe"), Vector3.zero, Quaternion.identity);
        // World point to screen through the main camera, then screen to UI space through LocalCam,
        // so the label appears over the 3D point.
        Vector3 targetPos = Camera.main.WorldToScreenPoint(worldPos);
        targetPos.z = 0;
        Vector3 worPoin = LocalCam.ScreenToWorldPoint(targetPos);
        tmpl.transform.position = worPoin;
        // Unity keeps the world position when the parent is set, so the position placed above
        // survives reparenting.
        tmpl.transform.parent = DamageLabelRoot;
        tmpl.transform.localScale = new Vector3(1, 1, 1);
        tmpl.gameObject.SetActive(true);

        Vector3 tmpp = tmpl.transform.localPosition;
        // y becomes 140 to 149. i is 1 or 2, which shifts x by -50 to -21 or by 20 to 49.
        tmpp.y = 150 + Random.Range(-10, 10);
        int i = Random.Range(1, 3);
        int x = 0;
        if (i == 1)
        {
            x = Random.Range(-50, -20);
        }
        else
        {
            x = Random.Range(20, 50);
        }
        tmpp.x += x;
        tmpl.transform.localPosition = tmpp;
        // State 1 sends "open" and any other value sends "close". SendMessage calls a method of
        // that name on the label's components.
        if (State==1)
        {
            tmpl.SendMessage("open");
        }
        else
        {
            tmpl.SendMessage("close");
        }
    }

    public void ShowZombieDamage(Vector3 worldPos, float damage = 1, bool Sacrifice = false)
    {

        // Truncates damage toward zero. For the Turtle, positive damage is cut to 80%, truncated
        // again: 7 becomes 5 (from 5.6). Negative values are left as they are.
        damage = (int)damage;

        if (PlayerManager.Instance.CurrentPlayer == Characters.Turtle) if (damage > 0) damage = (int)(0.8f * damage);

        string tmpName = "ZombieDieCntLabel";

        if (damage > 0) tmpName = "ZombieDieCntLabelRed";

        // Positive damage uses the red label. Both prefabs come from Loading's preload cache.
        GameObject tmpl = (GameObject)Instantiate(Loading.Instance.GetPreLoadObj(tmpName), Vector3.zero, Quaternion.identity);
        Vector3 targetPos = Camera.main.WorldToScreenPoint(worldPos);
        targetPos.z = 0;
        Vector3 worPoin = LocalCam.ScreenToWorldPoint(targetPos);
        tmpl.transform.position = worPoin;
        tmpl.transform.parent = DamageLabelRoot;
        tmpl.transform.localScale = new Vector3(1, 1, 1);
        tmpl.gameObject.SetActive(true);

        Vector3 tmpp = tmpl.transform.localPosition;

        // Base height is 150 while FastRun is enabled and 100 otherwise, plus -30 to 29.
        if (AIMgr.Instance.FastRun.enabled)
        {
            tmpp.y = 150 + Random.Range(-30, 30);

        }
        else
        {
            tmpp.y = 100 + Random.Range(-30, 30);
        }
        int i = Random.Range(1, 3);
        int x = 0;
        if (i == 1)
        {
            x = Random.Range(-50, -20);
        }
        else
        {
            x = Random.Range(20, 50);
        }
        tmpp.x += x;
        tmpl.transform.localPosition = tmpp;
        // Damage is shown negated: 5 displays "-5", and -3 displays "+3".
        if (damage >= 0)
        {
            tmpl.GetComponent<UILabel>().text = (-damage).ToString();
        }
        else
        {
            tmpl.GetComponent<UILabel>().text = "+" + (-damage).ToString();
        }
    }
}
