using UnityEngine;

public class PropertyRotate : MonoBehaviour {


	#region Variable

	/// <summary>
	/// 自我的引用
	/// </summary>
	private Transform mTran;

	/// <summary>
	/// 旋转速度
	/// </summary>
	[SerializeField]
	private int rotateSpeed = 40;

	#endregion


	#region Actions

	/// <summary>
	/// 初始化
	/// </summary>
	private void Start()
	{
		this.mTran = this.transform;
	}

	private void Update()
	{
		//旋转
		mTran.Rotate(Vector3.forward * Time.deltaTime * rotateSpeed,Space.Self);

	}
	#endregion
}
