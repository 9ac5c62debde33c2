/*
 * Shows only the model at the given index in ZombieList and hides the rest; an out-of-range id
 * hides them all.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主菜单上展示的角色模型, 一次只显示一个
/// </summary>
public class ZombieShowPlay : MonoBehaviour
{
    public static ZombieShowPlay Instance;

    public List<GameObject> ZombieList = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public void ActiveZombie(int id)
    {
        for (int i = 0; i < ZombieList.Count; i++)
        {
            ZombieList[i].SetActive(i == id);
        }
    }
}
