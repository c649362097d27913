// Stand-in for NGUI's widgets (UIWidget, UISprite, UISlicedSprite, UIFilledSprite, UILabel, UIAtlas):
// they keep the state the scripts set and read (colour, sprite and atlas names, text, fill); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of everything NGUI draws: a colour with its alpha.</summary>
public abstract class UIWidget : MonoBehaviour
{
	Color mColor = new Color(1f, 1f, 1f, 1f);

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}
}

/// <summary>A sprite taken by name from an atlas.</summary>
public class UISprite : UIWidget
{
	UIAtlas mAtlas;
	string mSpriteName = "";

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	/// <summary>The atlas entry for spriteName; a blank sprite when there is no atlas or no such entry.</summary>
	public UIAtlas.Sprite GetAtlasSprite()
	{
		UIAtlas.Sprite s = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		return s ?? new UIAtlas.Sprite();
	}
}

/// <summary>A nine-sliced sprite; here a sprite like any other.</summary>
public class UISlicedSprite : UISprite
{
}

/// <summary>A sprite drawn only up to fillAmount (0..1), as for progress bars.</summary>
public class UIFilledSprite : UISprite
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

/// <summary>A text label.</summary>
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

/// <summary>A texture atlas: a list of named sprites with their rectangles.</summary>
public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "";
		public Rect outer;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	/// <summary>The sprite of that name, or null.</summary>
	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name) || spriteList == null) return null;
		foreach (Sprite s in spriteList)
			if (s != null && s.name == name) return s;
		return null;
	}
}
