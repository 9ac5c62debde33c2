using UnityEngine;

//tints the death-run skeleton's effects for the death will or the steel will
public class ParticalColor : MonoBehaviour
{
    public void ChangeToDwillColor()
    {
        SetColor(new Color(0.6f, 0.2f, 1f, 1f));
    }

    public void ChangeToGwillColor()
    {
        SetColor(new Color(1f, 0.8f, 0.2f, 1f));
    }

    void SetColor(Color c)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
            r.material.SetColor("_TintColor", c);
    }
}
