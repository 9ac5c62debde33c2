// Stand-in for NGUI's UICenterOnChild: moves the enclosing panel so that a child sits at its center.
using UnityEngine;

[AddComponentMenu("NGUI/UICenterOnChild")]
public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }

	public void CenterOn(Transform target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (target == null || panel == null) return;
		Vector3 offset = target.position - panel.transform.position;
		offset.z = 0f;
		// Jumps at once; NGUI springs the panel there over time.
		panel.transform.position -= offset;
		centeredObject = target.gameObject;
	}
}
