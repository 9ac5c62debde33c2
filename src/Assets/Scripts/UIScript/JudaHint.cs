/*
 * Shows, hides and updates a single numeric hint label under RootObj.
 */
using UnityEngine;

public class JudaHint : MonoBehaviour
{
    public static JudaHint Instance;

    [SerializeField]
    private GameObject RootObj;

    [SerializeField]
    private UILabel HintLabel;

    private void Start()
    {
        Instance = this;
    }

    public void ShowJdHint()
    {
        RootObj.SetActive(true);
    }

    public void HideJdHint()
    {
        RootObj.SetActive(false);
    }

    public void UpdateJdLabel(float Num)
    {
        // The cast drops the fraction toward zero, so 3.9 shows as "3" and -2.7 as "-2".
        HintLabel.text = ((int)Num).ToString();
    }
}
