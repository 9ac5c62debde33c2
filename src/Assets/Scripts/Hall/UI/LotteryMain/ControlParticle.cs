using UnityEngine;

/// <summary>
/// Applies the render queue in the editor as well.
/// </summary>
[ExecuteInEditMode]

public class ControlParticle : MonoBehaviour {

    public bool runOnlyOnce;
    
	public int renderQueue=30000;
	
	// Use this for initialization
	void Start ()
	{
	    Update();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (renderer != null && renderer.sharedMaterial != null)
	    {
	        renderer.sharedMaterial.renderQueue = renderQueue;
	    }
	    // Disables only in play mode, so the editor keeps reapplying the value.
	    if (runOnlyOnce && Application.isPlaying)
	    {
	        enabled = false;
	    }
	}
}
