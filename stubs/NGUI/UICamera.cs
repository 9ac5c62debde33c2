// Stand-in for NGUI's UICamera: the camera that turns touches into UI events; this build has no touch device.
using UnityEngine;

[AddComponentMenu("NGUI/UICamera")]
public class UICamera : MonoBehaviour
{
}
