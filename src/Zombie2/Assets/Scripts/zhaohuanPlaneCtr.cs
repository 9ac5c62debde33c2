/*
 * Controls a summoned plane. ShowLAttack and ShowRAttack each play one of two animation clips at
 * speed 0.3. StartAttack spawns an active copy of FireObj at FirePos, and Fire repeats that every
 * 0.3 s. The plane's AudioSource is enabled only while the game state is GameRunning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zhaohuanPlaneCtr : MonoBehaviour
{

    public Animation PlaneAnim;
    public Transform FirePos;
    public GameObject FireObj;

    [SerializeField]
    AudioSource Sj;
    public void StartAttack()
    {

        GameObject fireball = Instantiate(FireObj, FirePos.position, FirePos.transform.rotation) as GameObject;
        fireball.SetActive(true);
        // Assigning the parent keeps the world position. The local scale is then reset to 1 so the
        // projectile moves with the plane at its own size.
        fireball.transform.parent = transform;
        fireball.transform.localScale = Vector3.one;

    }
    public void ShowLAttack()
    {

        if (MainMenu.Instance._CurrentModel == GameMode.TrainingGround)
        {
            PlaneAnim["zhaohua1"].speed = 0.3f;
        }
        else
        {
            PlaneAnim["zhaohua1"].speed = 0.3f;
        }
        PlaneAnim.Play("zhaohua1");

    }
    public void ShowRAttack()
    {
        if (MainMenu.Instance._CurrentModel == GameMode.TrainingGround)
        {
            PlaneAnim["Zhaohuan2"].speed = 0.3f ;
        }
        else
        {
            PlaneAnim["Zhaohuan2"].speed = 0.3f ;
        }
        PlaneAnim.Play("Zhaohuan2");
       
    }
    IEnumerator Fire()
    {
        while (gameObject != null)
        {
            StartAttack();
            yield return new WaitForSeconds(0.3f);
        }
    }
    void Update()
    {
        // Checked every frame, so pausing or any other state change disables the source on the
        // next frame and stops its sound.
        if (GameManger._CurrentGameState == GameState.GameRunning)
        {
            Sj.enabled = true;
        }
        else
        {
            Sj.enabled = false;
        }
    }
}
