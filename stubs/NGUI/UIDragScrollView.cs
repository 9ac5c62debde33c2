// Stand-in for NGUI's UIDragScrollView: passes drags on an item to its scroll view; this build has no touch input.
using UnityEngine;

[AddComponentMenu("NGUI/UIDragScrollView")]
public class UIDragScrollView : MonoBehaviour
{
}
