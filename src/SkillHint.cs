/*
 * Shows one character hint panel under a shared Root. ShowHint first hides all six panels, enables
 * Root, and then enables the panel mapped to the character: Police shows RobotHint, Jackson shows
 * StHint, and Peri, Qing, Turtle and Normal show their own panels. Any other character leaves only
 * Root visible. HideHint hides Root and every panel.
 */
using UnityEngine;

public class SkillHint : MonoBehaviour
{
    public static SkillHint Instance;

    public GameObject RobotHint;
    public GameObject PeriHint;
    public GameObject QingHint;
    public GameObject TurtleHint;
    public GameObject StHint;
    public GameObject Root;
    public GameObject Normalhint;
    // Use this for initialization
    void Start()

    {
        // Instance is only assigned when Start runs, so calls made through it before this object's
        // first frame do not reach this object.
        Instance = this;
    }
    /// <summary>
    /// All six panel fields must be assigned, because each one is switched off here on every show
    /// or hide.
    /// </summary>
    void DisableAllHint()
    {
        RobotHint.SetActive(false);
        PeriHint.SetActive(false);
        QingHint.SetActive(false);
        TurtleHint.SetActive(false);
        StHint.SetActive(false);
        Normalhint.SetActive(false);
    }
    public void ShowHint(Characters Id)
    {
        DisableAllHint();
        Root.SetActive(true);
        switch (Id)

        {
            case Characters.Police:
                {
                    RobotHint.SetActive(true);
                }
                break;
            case Characters.Jackson:
                {
                    StHint.SetActive(true);
                }
                break;
            case Characters.Peri:
                {
                    PeriHint.SetActive(true);
                }
                break;
            case Characters.Qing:
                {
                    QingHint.SetActive(true);
                }
                break;
            case Characters.Turtle:
                {
                    TurtleHint.SetActive(true);
                }
                break;
            case Characters.Normal:
                {
                    Normalhint.SetActive(true);
                }
                break;
        }
    }
    public void HideHint()
    {
        Root.SetActive(false);
        DisableAllHint();
    }
}
