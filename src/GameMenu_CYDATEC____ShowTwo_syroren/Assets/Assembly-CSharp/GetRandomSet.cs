/*
 * Draws distinct numbers between 1 and 14 at random. GetrandomNFrom14 refills the pool, copies it
 * and removes each pick, so no number repeats, and appends the picks to the caller's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetRandomSet : MonoBehaviour
{

    private List<int> RT14 = new List< int>();

    public static GetRandomSet Instance;

    void Awake()
    {
        Instance = this;
    }

    private void ResetArray()
    {
        RT14.Clear();
        for (int i = 0; i < 14; i++)
        {
            RT14.Add(i + 1);
        }
    }
    public void GetrandomNFrom14(ref List <int> Dit, int Num)// 输出最终结果，想要的数字个数
    {
        ResetArray();
        List<int> newList = new List<int>(RT14);
        
        for (int n = 0; n < Num; n++)                     //想拿几个数字出来？
        {
            // Num must be 14 or less. For example, Num 3 appends three different values from 1 to
            // 14.
            int r = Random.Range(0, newList.Count);
            Dit.Add(newList[r]);
            newList.RemoveAt(r);
        }
    }
}
