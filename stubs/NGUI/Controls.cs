// Stand-in for NGUI's interactive controls (UIButton, UIButtonMessage, UICheckbox, UIInput) and for
// UICamera, UIPanel and UITextList: the parts the scripts use, doing the same work as in NGUI, with
// clicks arriving as the OnClick message (there is no touch input here).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Marks the camera that sends NGUI's touch events; here only its enabled flag is used.</summary>
public class UICamera : MonoBehaviour
{
}

/// <summary>A UI panel; the scripts only set its clipping rectangle (centre x, y, width, height).</summary>
public class UIPanel : MonoBehaviour
{
	Vector4 mClipRange;

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}

/// <summary>
/// A button: isEnabled is the state of its collider (a disabled collider gets no clicks), and the
/// tween target's widget takes defaultColor when enabled and grey when disabled.
/// </summary>
public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;

	Color mDefaultColor = new Color(1f, 1f, 1f, 1f);
	bool mColorSet;
	bool mEnabledNoCollider = true;

	public Color defaultColor
	{
		get { InitColor(); return mDefaultColor; }
		set { mDefaultColor = value; mColorSet = true; }
	}

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col != null ? col.enabled : mEnabledNoCollider;
		}
		set
		{
			if (isEnabled == value) return;
			InitColor();
			Collider col = collider;
			if (col != null) col.enabled = value;
			else mEnabledNoCollider = value;
			UIWidget w = TargetWidget();
			if (w != null) w.color = value ? mDefaultColor : new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}

	void Start()
	{
		InitColor();
	}

	UIWidget TargetWidget()
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		return go.GetComponent<UIWidget>();
	}

	void InitColor()
	{
		if (mColorSet) return;
		mColorSet = true;
		UIWidget w = TargetWidget();
		if (w != null) mDefaultColor = w.color;
	}
}

/// <summary>On a click (or press/release/double click, by trigger) sends functionName to target.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject);
	}
}

/// <summary>
/// A checkbox. Changing isChecked makes it UICheckbox.current and sends functionName(bool) to
/// eventReceiver; a click toggles it while the component is enabled.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public static UICheckbox current;

	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			UICheckbox previous = current;
			current = this;
			try
			{
				if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
					eventReceiver.SendMessage(functionName, mChecked);
			}
			finally
			{
				current = previous;
			}
		}
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}

/// <summary>A text field; the text is shown on the label below it, if there is one.</summary>
public class UIInput : MonoBehaviour
{
	string mText = "";
	bool mSelected;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = mText;
		}
	}

	/// <summary>Whether the field has the keyboard focus.</summary>
	public bool selected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}
}

/// <summary>A scrolling list of text lines shown on the UILabel of the same object (newest last, at most maxEntries).</summary>
public class UITextList : MonoBehaviour
{
	public int maxEntries = 50;

	List<string> mLines = new List<string>();

	public void Add(string text)
	{
		mLines.Add(text ?? "");
		while (maxEntries > 0 && mLines.Count > maxEntries) mLines.RemoveAt(0);
		Show();
	}

	public void Clear()
	{
		mLines.Clear();
		Show();
	}

	void Show()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = string.Join("\n", mLines.ToArray());
	}
}
