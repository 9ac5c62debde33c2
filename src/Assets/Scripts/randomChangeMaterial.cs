/*
 * On every enable, assigns Mrender a uniformly random entry of MaterialArray; an empty array
 * leaves its material unchanged.
 */
using UnityEngine;
/// <summary>
/// 随机更换材质，用于外壳被破坏的，随机换材质
/// </summary>
public class randomChangeMaterial : MonoBehaviour
{
    public Material[] MaterialArray;
    public SkinnedMeshRenderer Mrender;


    void OnEnable()
    {
        if (MaterialArray.Length > 0)
        {
            int i = Random.Range(0, MaterialArray.Length);
            Mrender.material = MaterialArray[i];
        }        
    }
}
