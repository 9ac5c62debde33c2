/*
 * Tints the _Color02 property of two materials with one of three inspector colors chosen by level,
 * and resets them to level 1 whenever the object is enabled.
 */
using UnityEngine;

public class ArmorSphere : MonoBehaviour
{
    public Color Level1;
    public Color Level2;
    public Color Level3;
    public Material AffectMaterial;
    public Material AffectMaterial2;

    private void OnEnable()
    {
        SetEnergeColorLevel(1);
    }

    public void SetEnergeColorLevel(int i)
    {
        // Both materials always get the same color. Levels other than 1, 2 or 3 leave both colors
        // unchanged.
        switch (i)
        {
            case 1:
            {
                AffectMaterial.SetColor("_Color02", Level1);
                AffectMaterial2.SetColor("_Color02", Level1);
                break;
            }
            case 2:
            {
                AffectMaterial.SetColor("_Color02", Level2);
                AffectMaterial2.SetColor("_Color02", Level2);
                break;
            }
            case 3:
            {
                AffectMaterial.SetColor("_Color02", Level3);
                AffectMaterial2.SetColor("_Color02", Level3);
                break;
            }
        }
    }
}
