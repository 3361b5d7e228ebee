using UnityEngine;

/// <summary>
/// 原型界面接口定义
/// </summary>
public interface UIInf
{

	/// <summary>
	/// 获得一个普通弹框
	/// </summary>
	/// <param name='message'>
	/// 显示内容
	/// </param>
	void ShowAlertTip (string message);
	/// <summary>
	/// 展示一个界面
	/// </summary>
	/// <param name='panelName'>
	/// 界面名称
	/// </param>
	void ShowPanel (string panelName, int depth = 0);

	/// <summary>
	/// 获取界面
	/// </summary>
	/// <returns>
	/// 上级UI
	/// </returns>
	GameObject getPanel (string panelName);

	/// <summary>
	/// 显示提示框
	/// </summary>
	/// <param name="from">
	/// 来源
	/// </param>
	/// <param name="reason">
	/// 原因
	/// </param>
	/// <param name="data">
	/// 数据
	/// </param>
	void showNotePanel (NOTE_FROM from, NOTE_REASON reason, string data = "");
}
