// Plain stand-in for the Unity engine: only the members that the scripts in src/ and the start call,
// written from those callers. Engine.cs runs them in a console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones a GameObject with its components' field values; the clone joins the scene.
		public static Object Instantiate(Object original)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			foreach (Component component in ((GameObject)original).components)
			{
				// A shallow copy: array and other reference fields stay shared between prefab and
				// clone, whereas Unity gives the clone its own copies of serialized arrays.
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			// Only a GameObject is accepted here; Unity's Destroy also takes a single component.
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>
		/// The new component gets no OnEnable or Start until the next Engine.Frame; Unity calls
		/// Awake and OnEnable on an active object within AddComponent itself.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(o => o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awake, started;

		// OnEnable and OnDisable follow a change, once the scene has woken the behaviour.
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (awake)
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine_Auto(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		// The placeholder clips are silent.
		public bool isPlaying { get { return false; } }

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Engine.Log("♪ " + (clip == null ? "none" : clip.name));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// The text screen has no colours and no scaling, so these keep nothing.
	public struct Color
	{
		public Color(float r, float g, float b, float a) { }
	}

	public struct Vector3
	{
		public static Vector3 zero;

		public Vector3(float x, float y, float z) { }
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	// The screen is the scripts' design size, so their scaling matrix changes nothing here.
	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 640 by 960 screen; Unity reports the device's real size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }
	public enum KeyCode { Escape }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void OpenURL(string url)
		{
			Engine.Log("open " + url);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log(message + "");
		}
	}

	public static class Random
	{
		static int state = Environment.TickCount;
		static System.Random random = new System.Random(state);

		public static int seed
		{
			get { return state; }
			set { state = value; random = new System.Random(value); }
		}

		/// <summary>
		/// NextDouble never gives 1, while Unity's Random.value can.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	// Kept in a file, one "key<TAB>value" a line, written at every change.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('\t', 2)))
							prefs[pair[0]] = pair[1];
				}
				return prefs;
			}
		}

		internal static void Reload()
		{
			prefs = null;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Prefs.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Prefs.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			return Prefs.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			SetString(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			File.WriteAllLines(path, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	// Finds a file of that path, any extension, under the Resources folder beside the build.
	// Textures and clips are only named by their path; nothing is decoded.
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = path;
			if (asset is TextAsset text)
				text.text = File.ReadAllText(file);
			return asset;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static int depth;
		public static bool enabled = true;
		public static Color color;

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, "button");
		}

		// A button with no text is shown by its style's name.
		public static bool Button(Rect position, string text, string style)
		{
			return Engine.Add(position, text == "" ? style : text, true);
		}

		public static void Label(Rect position, string text)
		{
			Engine.Add(position, text, false);
		}

		/// <summary>
		/// The style is dropped; Unity draws the label in that style.
		/// </summary>
		public static void Label(Rect position, string text, string style)
		{
			Label(position, text);
		}

		public static void Label(Rect position, Texture image)
		{
			DrawTexture(position, image);
		}

		public static void Box(Rect position, string text)
		{
			Label(position, text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.Add(position, image == null ? "none" : image.name, false, true);
		}

		public static void BeginGroup(Rect position)
		{
			Engine.BeginGroup(position, false);
		}

		public static void EndGroup()
		{
			Engine.EndGroup();
		}

		// The window's function draws inside it, on top of the screens.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			// The window's function runs at once within this call; Unity calls window functions
			// after the other OnGUI code of the pass.
			Engine.BeginGroup(clientRect, true);
			func(id);
			Engine.EndGroup();
			return clientRect;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IScore { }

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}
}
