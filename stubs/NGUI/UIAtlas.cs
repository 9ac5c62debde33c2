// Stand-in for NGUI's UIAtlas: the sprite sheet sprites name into; no art is loaded here.
using UnityEngine;

[AddComponentMenu("NGUI/UIAtlas")]
public class UIAtlas : MonoBehaviour
{
}
