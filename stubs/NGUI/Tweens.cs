// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenColor, TweenPosition, TweenScale) and
// TypewriterEffect: they run each frame on Time.deltaTime and set the value, as in NGUI.
using UnityEngine;

/// <summary>
/// Base of the tweens: over duration seconds a factor goes 0 to 1, shaped by method, and is given to
/// OnUpdate. Once stops (and disables the tween) at the end, Loop starts over, PingPong goes back and forth.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;

	float mFactor;
	float mDirection = 1f;

	void Update()
	{
		float delta = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += mDirection * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = Clamp01(2f - mFactor);
				mDirection = -1f;
			}
			else if (mFactor < 0f)
			{
				mFactor = Clamp01(-mFactor);
				mDirection = 1f;
			}
		}

		if (style == Style.Once && mFactor >= 1f)
		{
			mFactor = Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>Applies the value at factor (0..1) shaped by method.</summary>
	protected void Sample(float factor, bool isFinished)
	{
		float f = Clamp01(factor);
		const float halfPi = (float)(System.Math.PI / 2);
		const float twoPi = (float)(System.Math.PI * 2);
		switch (method)
		{
			case Method.EaseIn: f = 1f - (float)System.Math.Sin(halfPi * (1f - f)); break;
			case Method.EaseOut: f = (float)System.Math.Sin(halfPi * f); break;
			case Method.EaseInOut: f = f - (float)System.Math.Sin(twoPi * f) / twoPi; break;
		}
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Gets or adds the tween T on go and restarts it from the beginning over duration seconds.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}

	/// <summary>A zero duration ends the tween at once, as NGUI does.</summary>
	protected void FinishIfInstant()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		Sample(1f, true);
		enabled = false;
	}

	static float Clamp01(float v)
	{
		return v < 0f ? 0f : (v > 1f ? 1f : v);
	}
}

/// <summary>Tweens the alpha of the UIWidget on its object.</summary>
public class TweenAlpha : UITweener
{
	float mFrom = 1f;
	float mTo = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = mFrom + (mTo - mFrom) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		UIWidget w = go.GetComponent<UIWidget>();
		comp.mFrom = w != null ? w.alpha : 1f;
		comp.mTo = alpha;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the colour of the UIWidget on its object from one colour to another.</summary>
public class TweenColor : UITweener
{
	public Color from = new Color(1f, 1f, 1f, 1f);
	public Color to = new Color(1f, 1f, 1f, 1f);

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}
}

/// <summary>Tweens the transform's localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

/// <summary>Tweens the transform's localScale.</summary>
public class TweenScale : UITweener
{
	Vector3 mFrom = Vector3.one;
	Vector3 mTo = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = mFrom * (1f - factor) + mTo * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.mFrom = go.transform.localScale;
		comp.mTo = scale;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>
/// Reveals the text of the UILabel on its object charsPerSecond characters a second, starting
/// with the first character, then removes itself.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;

	UILabel mLabel;
	string mText;
	float mTime;

	void Update()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			if (mLabel == null)
			{
				Destroy(this);
				return;
			}
			mText = mLabel.text;
			mTime = 0f;
		}
		else
		{
			mTime += Time.deltaTime;
		}

		int cps = charsPerSecond > 0 ? charsPerSecond : 1;
		int count = 1 + (int)(mTime * cps);
		if (count >= mText.Length)
		{
			mLabel.text = mText;
			Destroy(this);
		}
		else
		{
			mLabel.text = mText.Substring(0, count);
		}
	}
}
