/*
 * While AIMgr's STEnergeAI is enabled, spawns a FlyLucheObj copy at LcPos every three seconds.
 * Each copy is parented to the player, centred on the player's local x axis, and sent ShowLAttack
 * and ShowRAttack alternately. StartAttack restarts the loop only when this object is active, and
 * StopAttack ends it.
 */
using UnityEngine;
using System.Collections;
public class STlucheCtr : MonoBehaviour
{
    public GameObject FlyLucheObj;
    public Transform LcPos;

    public void StartAttack()
    {
        if (gameObject.activeSelf)
        {
            StopAllCoroutines();
            StartCoroutine("Fire");
        }

    }

    public void StopAttack()
    {
        StopAllCoroutines();
    }

    void CreateLc(int Id)
    {
        GameObject obj = Instantiate(FlyLucheObj, LcPos.position, Quaternion.identity) as GameObject;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
        obj.transform.parent = PlayerManager.Instance.transform;
        Vector3 TarPos = obj.transform.localPosition;
        // Zeroing local x lines the copy up with the player's centre line while keeping its height
        // and depth offset.
        TarPos.x = 0;

        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localPosition = TarPos;

        if (Id == 1)
        {
            obj.SendMessage("ShowLAttack",SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            obj.SendMessage("ShowRAttack",SendMessageOptions.DontRequireReceiver);
        }
    }
    IEnumerator Fire()
    {
        int StartId = 1;
        // The condition is checked before the first spawn, so nothing appears if STEnergeAI is
        // disabled when Fire starts.
        while (AIMgr.Instance.STEnergeAI.enabled == true)
        {
            CreateLc(StartId);
            // StartId alternates 1, 0, 1, 0; 1 sends ShowLAttack and 0 sends ShowRAttack.
            StartId = (++StartId) % 2;
            yield return new WaitForSeconds(3);

        }

    }

}
