using UnityEngine;

//路段的编号, RoadObj 按它查找路段
public class RoadInfo : MonoBehaviour
{
    public int Id;
}
