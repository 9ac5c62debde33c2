/*
 * Exposes a single SkinnedMeshRenderer reference through a public field and has no behaviour of
 * its own.
 */
using UnityEngine;

public class LocalRender : MonoBehaviour {
    public SkinnedMeshRenderer Render;
}
