/*
 * Holds a road tile's markers and waypoint arrays, and keeps left and right queues of child
 * waypoints for other code to draw from. The queues are refilled from LchildWaypoint and
 * RchildWaypoint whenever the tile is enabled, and by checkLRWayPt only once both are empty; they
 * are cleared on disable. ResetRoad swaps each obstacle for a fresh copy.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TileMarker : MonoBehaviour
{
	public Transform CellTrigger;
    public Transform startMarker;
    public Transform endMarker1;
    public Transform endMarker2;
    public Transform[] waypoints;
    public Transform[] LchildWaypoint;
    public Transform[] RchildWaypoint;

    private static int MaxWaypointQueueSize = 20;
    public Queue<Transform> ToturialRoadQueue = new Queue<Transform>(50);
    public Queue<Transform> m_queueLWaypoints = new Queue<Transform>(MaxWaypointQueueSize);
    public Queue<Transform> m_queueRWaypoints = new Queue<Transform>(MaxWaypointQueueSize);
    //存放需要更新的障碍物
    public GameObject[] NeedResetObjs;
    private GameObject ObjNeedtoDestory;

    //重置Road上的障碍物，减少损坏
    public void ResetRoad()
    {
        if (NeedResetObjs.Length > 0)
        {
            for (int i = 0; i < NeedResetObjs.Length; i++)
            {
                // Clone at the same pose, destroy the original at once, and store the clone so the
                // next reset copies it instead.
                GameObject go = Instantiate(NeedResetObjs[i], NeedResetObjs[i].transform.position, NeedResetObjs[i].transform.rotation) as GameObject;
                DestroyImmediate(NeedResetObjs[i]);
                NeedResetObjs[i] = go;
            }
        }
    }

    private void OnDisable()
    {
        m_queueRWaypoints.Clear();
        m_queueLWaypoints.Clear();
    }

    /// <summary>
    /// Clearing first keeps a re-enable from stacking a second copy of the waypoints.
    /// </summary>
    private void OnEnable()
    {
        m_queueRWaypoints.Clear();
        m_queueLWaypoints.Clear();
        if (RchildWaypoint.Length > 0)
        {
            foreach (var tm in RchildWaypoint)
            {
                m_queueRWaypoints.Enqueue(tm);
            }
        }
        if (LchildWaypoint.Length > 0)
        {
            foreach (var tm in LchildWaypoint)
            {
                m_queueLWaypoints.Enqueue(tm);
            }
        }
    }

    //调试使用，记录当前的左右路径数目。
    void Update()
    {
        // Mirrors queue sizes into the public counters so they can be watched in the inspector.
        LSidePtNum = m_queueLWaypoints.Count;
        RSidePtNum = m_queueRWaypoints.Count;
    }
    public int LSidePtNum = 0;
    public int RSidePtNum = 0;

	public void checkLRWayPt()
	{
		// A side with points left blocks refilling, so both queues are reloaded only together.
		if(m_queueRWaypoints.Count <= 0 && m_queueLWaypoints.Count <= 0)
		{
		    if (RchildWaypoint.Length > 0)
		    {
		        foreach (var tm in RchildWaypoint)
		        {
		            m_queueRWaypoints.Enqueue(tm);
		        }
		    }
		    if (LchildWaypoint.Length > 0)
		    {
		        foreach (var tm in LchildWaypoint)
		        {
		            m_queueLWaypoints.Enqueue(tm);
		        }
		    }
		}
		LSidePtNum = m_queueLWaypoints.Count ;
        RSidePtNum = m_queueRWaypoints.Count;
	}

    private Color tempColor;
    private float disToCamera;
}
