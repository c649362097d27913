// Stand-in for the Unity engine's renderer, audio, movie, GUI and clipboard pieces: plain objects
// that keep the state the scripts read and draw or play nothing.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Camera : Behaviour { }

	public class Animation : Behaviour
	{
		public string lastPlayed;
		public bool Play() { return Play("default"); }
		public bool Play(string animation) { lastPlayed = animation; return true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	/// <summary>Copy puts the selected content on the stand-in clipboard (Player.Clipboard).</summary>
	public class TextEditor
	{
		public GUIContent content;
		string selection;
		public void SelectAll() { selection = content == null ? "" : content.text; }
		public void Copy() { Player.Clipboard = selection; }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("PlayFullScreenMovie " + path);
		}
	}
}

namespace UnityEngine.Internal
{
	/// <summary>Placeholder: EquipInfo.cs imports this namespace and uses nothing from it.</summary>
	public class ExcludeFromDocsAttribute : System.Attribute { }
}
