/*
 * Snapshots the local position and rotation of each transform in NeedResetObj during Awake, and
 * ResetObj later puts every one back to that pose and reactivates it, in array order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResetRoadObj: MonoBehaviour 
{
    public Transform[] NeedResetObj;
    private Queue<Vector3> LocalP = new Queue<Vector3>();
    private Queue<Quaternion> LocalAngle = new Queue<Quaternion>();

    private Queue<Vector3> _LocalP;
    private Queue<Quaternion> _LocalAngle;

    void Awake()
    {
        foreach (Transform t in NeedResetObj)
        {
            LocalP.Enqueue(t.localPosition);
            LocalAngle.Enqueue(t.localRotation);
        }
    }
	// Use this for initialization
	void Start () 
    {
	    
	}

    // Update is called once per frame
    void Update()
    {

    } 
	public void ResetObj()
	{
        // Working copies are dequeued so the saved queues keep their contents for the next reset.
        _LocalP = new Queue<Vector3>(LocalP);
        _LocalAngle = new Queue<Quaternion>(LocalAngle);

	    foreach (Transform t in NeedResetObj)
	    {
	        t.localPosition = _LocalP.Dequeue();
            t.localRotation = _LocalAngle.Dequeue();
            t.gameObject.SetActive(true);	        
	    }
	}
}
