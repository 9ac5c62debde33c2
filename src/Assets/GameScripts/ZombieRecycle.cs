/*
 * Spawns a copy of mTwObj under this object for each recycled unit, picks the copy's look from the
 * unit's tag and plays its TweenTransform from the beginning. AdjustTwFromPostion moves mTsFromObj
 * to where a world position appears on the UI camera, with its local y pinned. Instance and
 * mLocalCam are set in Start, before which both are null.
 */
using UnityEngine;

public class ZombieRecycle : MonoBehaviour {

    public static ZombieRecycle Instance;

    public GameObject mTwObj;

    [HideInInspector]
    public Camera mLocalCam;

    public GameObject mTsFromObj;

    void Start()
    {
        Instance = this;
        mLocalCam = GameObject.FindWithTag("UICam").camera;
    }

    public  void Recycle(string Tag)
    {
        GameObject obj = Instantiate(mTwObj) as GameObject;

        obj.SetActive(true);

        obj.transform.localPosition = Vector3.zero;

        obj.transform.parent = this.transform;

        obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        ZombieRecycleTile zrt = obj.GetComponent<ZombieRecycleTile>();

        // Tag "human" gives type 1, "Police" gives type 2, and any other tag gives type 0, which
        // ZombieRecycleTile leaves unchanged.
        int Type = 0;

        if (Tag == "human")
        {
            Type = 1;
        }
        else if (Tag == "Police")
        {
            Type = 2;
        }

        zrt.InitRecycleZombie(Type);

        TweenTransform Tt = obj.GetComponent<TweenTransform>();

        Tt.ResetToBeginning();
        Tt.PlayForward();

    }


    public void AdjustTwFromPostion(Vector3 worldPos)
    {
        Vector3 sceen = Camera.main.WorldToScreenPoint(worldPos);

        // Screen z is set to 0 so that the UI camera converts only the x and y screen position.
        sceen.z = 0;
        Vector3 LoacWorld = mLocalCam.ScreenToWorldPoint(sceen);

        mTsFromObj.transform.position = LoacWorld;

        mTsFromObj.transform.parent = this.transform;
        mTsFromObj.transform.localScale = new Vector3(1, 1, 1);
        Vector3 TffPos = mTsFromObj.transform.localPosition;
        // Only x carries over from the converted point; y is fixed at 300 in this object's local
        // space.
        TffPos.y = 300;
        mTsFromObj.transform.localPosition = TffPos;
    }
}
