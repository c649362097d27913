/*
 * Turns a click or a press, whichever trigger names, into a SendMessage of functionName to target,
 * carrying this object as the argument.
 */
using UnityEngine;

/// <summary>
/// 点击组件：按下或点击时把 functionName 连同自身物体发给 target，与 UIButtonMessage 相同。
/// </summary>
public class Press : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isPressed)
	{
		// Only the press down sends; the release, with isPressed false, does nothing.
		if (isPressed && trigger == Trigger.OnPress) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		// With no target set, the message goes to this object itself.
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject);
	}
}
