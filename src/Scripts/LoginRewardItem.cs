/*
 * Holds the state and result sprites for one login reward slot.
 */
using UnityEngine;

public class LoginRewardItem : MonoBehaviour
{
    public UISprite LoginRewardStateSprite;
    public UISprite LoginRewardResultSprite;

}
