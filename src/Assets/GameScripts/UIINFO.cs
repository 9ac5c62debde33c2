/*
 * Holds per-object UI settings: the anchor position, MM by default, and whether the object should
 * be active.
 */
using UnityEngine;

public class UIInfo  : MonoBehaviour {
    public UIPOS AttachPos = UIPOS.MM;
     public bool NeedActive = true;
}
