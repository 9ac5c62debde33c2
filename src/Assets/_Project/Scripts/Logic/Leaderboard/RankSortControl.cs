/*
 * Hands out title and rank transforms in a cycle of three, stepping forward or backward through
 * each array with its own counter. The counters are static, so every instance shares the same
 * position. Both arrays need at least three elements.
 */
using UnityEngine;

public class RankSortControl : MonoBehaviour
{
    const int itemCount = 3;
    [SerializeField]
    private Transform[] titleTranArray;
    [SerializeField]
    private Transform[] rankTranArray;

    private static int judgeValueForTitle = 0;
    private static int judgeValueForRank;

    public static RankSortControl Instance;
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The counter is incremented before the modulo, so a counter of 2 becomes 3 and returns
    /// element 0.
    /// </summary>
    public Transform GetNextOneTile()
    {
        judgeValueForTitle += 1;
        int number = judgeValueForTitle % itemCount;
        return titleTranArray[number];
    }

    /// <summary>
    /// A counter below 1 is first lifted to 3 so that the index never goes negative; for example, 0
    /// becomes 3, then 2, and element 2 is returned.
    /// </summary>
    public Transform GetLastOneTile()
    {
        if (judgeValueForTitle < 1)
        {
            judgeValueForTitle = itemCount;
        }
        judgeValueForTitle -= 1;
        int number = judgeValueForTitle % itemCount;
        return titleTranArray[number];
    }

    public Transform GetNextOneRank()
    {
        judgeValueForRank += 1;
        int number = judgeValueForRank % itemCount;
        return rankTranArray[number];
    }

    public Transform GetLastOneRank()
    {
        if (judgeValueForRank < 1)
        {
            judgeValueForRank = itemCount;
        }
        judgeValueForRank -= 1;
        int number = judgeValueForRank % itemCount;
        return rankTranArray[number];
    }
}
