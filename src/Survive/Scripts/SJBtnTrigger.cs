/*
 * Fits the BoxCollider to the UIWidget's width and height and centers it half the height down; for
 * example, height 41 gives center y -20 through integer division.
 */
using UnityEngine;
public class SJBtnTrigger : MonoBehaviour 
{   
    public void UpdateColider()
    {
        int ww = this.gameObject.GetComponent<UIWidget>().height;
        int ii = this.gameObject.GetComponent<UIWidget>().width;
        this.gameObject.GetComponent<BoxCollider>().size = new Vector3((float)ii, (float)ww, 0f);
        this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0.0f, (float)(-ww / 2), 0.0f);
    }   
}
