/*
 * Each frame rotates the object about its local axis Ax, scaled by Speed and frame time.
 */
using UnityEngine;

public class SelfRotate : MonoBehaviour
{
    private Transform mTran;
    public float Speed = 100;
    public Vector3 Ax = new Vector3(1, 1, 1);
    void Start()
    {
        mTran = this.transform;
    }
    void Update()
    {
        mTran.Rotate(Ax * Time.deltaTime * Speed, Space.Self);

    }
}
