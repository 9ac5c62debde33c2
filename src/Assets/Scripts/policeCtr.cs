/*
 * Switches the police character between police and robot models and fires missiles while the
 * police skill runs. ShowRobot and HideRobot spawn a smoke effect under the current player and
 * swap the active model, and OnEnable restores the police model. Fire alternates missiles between
 * two points every two seconds while PoliceEnergeAI stays enabled.
 */
using System.Collections;
using Common.Tools;
using UnityEngine;

public class policeCtr : MonoBehaviour
{
    public GameObject RobotPc;
    public GameObject Fireobj;
    public GameObject Changeeff;
    public GameObject PoliceObj;
    public Transform FirePt1;
    public Transform FirePt2;

    public void OnEnable()
    {
        PoliceObj.SetActive(true);
        RobotPc.SetActive(false);
    }

    public void ShowRobot()
    {
        PoliceObj.SetActive(false);
        // The effect is parented to the current player 1.5 units up, and nothing here destroys it.
        var go1 = Instantiate(Changeeff) as GameObject;
        go1.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
        go1.transform.localPosition = new Vector3(0, 1.5f, 0);
        go1.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.Smook, 0);
        RobotPc.SetActive(true);
    }

    public void StartFireMissile()
    {
        // A coroutine cannot run on an inactive object, so nothing starts while this one is
        // inactive.
        if (gameObject.activeSelf)
            StartCoroutine("Fire");
    }

    private void CreateMissile(int Id)
    {
        // Id 1 fires from FirePt1 with the left animation, and any other value fires from FirePt2
        // with the right one. Scale and rotation are set after parenting, so they are relative to
        // PlayerManager.
        if (Id == 1)
        {
            var go = Instantiate(Fireobj, FirePt1.position, Quaternion.identity) as GameObject;
            go.transform.parent = PlayerManager.Instance.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.SetActive(true);
            go.SendMessage("ShowLeftAnim", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            var go = Instantiate(Fireobj, FirePt2.position, Quaternion.identity) as GameObject;
            go.transform.parent = PlayerManager.Instance.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.SetActive(true);
            go.SendMessage("ShowRightAnim", SendMessageOptions.DontRequireReceiver);
        }
    }

    private IEnumerator Fire()
    {
        var StartId = 1;
        while (AIMgr.Instance.PoliceEnergeAI.enabled)
        {
            CreateMissile(StartId);
            StartId += 1;
            // StartId goes 1, 0, 1, 0, so the first missile leaves FirePt1 at once and the sides
            // alternate. The enabled flag is only rechecked every 2 s.
            StartId = StartId % 2;
            yield return new WaitForSeconds(2);
        }
    }

    public void HideRobot()
    {
        PoliceObj.SetActive(true);
        var go1 = Instantiate(Changeeff) as GameObject;
        go1.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
        go1.transform.localPosition = new Vector3(0, 1.5f, 0);
        go1.SetActive(true);

        SoundManager.Instance.PlayOneShot(EffectMusicType.Smook, 0);

        RobotPc.SetActive(false);
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Run2");
        PlayerManager.Instance.CurrentPlayerinfo.anim["Run2"].speed = 1f;
    }
}
