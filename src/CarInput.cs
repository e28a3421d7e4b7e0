using System.Collections;
using UnityEngine;

/// <summary>
/// 控制汽车的输入
/// 需要对油门和刹车按钮挂钩方法
/// </summary>
public class CarInput : MonoBehaviour {

	/* 汽车控制器, 用来获取输入状态并赋值 
	 * 在启动后稍作延迟，通过FindObjectOfType查找
	 */
	[HideInInspector]
	public NewCarController carController;


	IEnumerator Start ()
	{
		// Until this lookup runs, carController is null, so the button handlers must not fire
		// during the first 0.3 seconds.
		yield return new WaitForSeconds(.3f);

		carController = FindObjectOfType<NewCarController>();
	}

	// 技术上来说不需要update方法，因为
	// gas 等操作只在按钮压下和擡起的时候会执行一次

	//  按下油门，利用 触发器 按钮 OnPointerDown 挂钩
	public void Gas()
	{
		carController.IsGasDownOn();
	}

	// 按下刹车，利用 触发器 按钮 OnPointerDown 挂钩
	public void Brake()
	{
		carController.IsBrakeDownOn();

	}


	// 放开油门的行为和按下油门行为应在同一个按钮上
	// 该方法利用 触发器 按钮 OnPointerUp 挂钩
	public void ReleaseGas()
	{
		carController.IsGasDownOff();

	}

	// 放开刹车的行为和按下刹车行为应在同一个按钮上
	// 该方法利用 触发器 按钮 OnPointerUp 挂钩
	public void ReleaseBrake()
	{
		carController.IsBrakeDownOff();

	}
}
