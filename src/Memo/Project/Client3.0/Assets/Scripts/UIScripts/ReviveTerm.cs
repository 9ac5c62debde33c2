/*
 * Holds one revive grid entry's selection sprite and its button.
 */
using UnityEngine;

public class ReviveTerm : MonoBehaviour 
{
    public UISprite SelectedSprite;
    public UIButton ClickButton;
}
