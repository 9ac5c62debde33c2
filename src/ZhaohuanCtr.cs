/*
 * Spawns PlaneObj copies every three seconds in one of two setups. In Tiaozhan mode, or when the
 * serialized Id is 1, planes attach to PlaneMgr's attach points and the loop runs while
 * PlaneMgr.Instance exists, idling during pause or player death. Otherwise planes are parented to
 * the player and the loop runs while AXMEnergeAI is enabled, alternating left and right.
 * CreatePlane and PlaneAttack test the same condition, so the placement always matches the loop.
 * StartAttack restarts only when this object is active.
 */
using UnityEngine;
using System.Collections;

public class ZhaohuanCtr : MonoBehaviour
{
    public GameObject PlaneObj;
    public Transform PlanePos;
    [SerializeField]AudioSource PlanSound;
    /// <summary>
    /// This serialized Id chooses the attach-point setup; CreatePlane's parameter ID chooses left
    /// or right.
    /// </summary>
    [SerializeField]int Id;
    public void StartAttack()
    {
        Debug.LogError("Mini Plane  Attack ------------");
        if (gameObject.activeSelf)
        {
            StopAllCoroutines();
            StartCoroutine("PlaneAttack");
        }
    }

    void Update()
    {



    }



    public void StopAttack()
    {
        StopAllCoroutines();
    }
    void CreatePlane(int ID)
    {
        GameObject obj = Instantiate(PlaneObj, PlanePos.position, Quaternion.identity) as GameObject;
        if (MainMenu.Instance._CurrentModel == GameMode.Tiaozhan || Id == 1)
        {
            // ID 1 goes to AttachPosL with ShowLAttack; every other ID goes to AttachPos with
            // ShowRAttack.
            if (ID == 1)
            {
                obj.transform.parent = PlaneMgr.Instance.AttachPosL.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                obj.transform.parent = PlaneMgr.Instance.AttachPos.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
        }
        else
        {
            obj.transform.parent = PlayerManager.Instance.transform;
            obj.transform.localScale = Vector3.one;
            Vector3 TarPos = obj.transform.localPosition;
            TarPos.x = 0;
            // Takes the player's world rotation, and then local x is zeroed to centre the plane on
            // the player's axis.
            obj.transform.rotation = PlayerManager.Instance.transform.rotation;
            obj.transform.localPosition = TarPos;
        }
        obj.SetActive(true);
        if (ID == 1)
        {
            obj.SendMessage("ShowLAttack",SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            obj.SendMessage("ShowRAttack",SendMessageOptions.DontRequireReceiver);
        }
    }


    IEnumerator PlaneAttack()
    {

        int StartId = 1;
        if (MainMenu.Instance._CurrentModel == GameMode.Tiaozhan || Id == 1)
        {
            while (PlaneMgr.Instance)
            {
                if (GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie)
                {
                    yield return 1;
                }
                else
                {
                    // 0 to 99 % 8 is 0 for 0, 8, …, 96, which is 13 of 100 values, so about 13% of
                    // rounds add a second plane, CreatePlane(2), on AttachPos.
                    int Ran = Random.Range(0, 100) % 8;
                    if (Ran == 0)
                    {
                        CreatePlane(StartId);
                        CreatePlane(StartId + 1);
                    }
                    else
                    {
                        CreatePlane(StartId);
                    }
                    yield return new WaitForSeconds(3f);
                }
            }
        }
        else
        {
            while (AIMgr.Instance.AXMEnergeAI.enabled == true)
            {
                CreatePlane(StartId);
                // StartId alternates 1, 0, 1, so left and right planes take turns; in the attach
                // branch above it stays 1.
                StartId = (++StartId) % 2;
                yield return new WaitForSeconds(3f);
            }
        }



    }
}
