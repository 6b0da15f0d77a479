// Plain stand-in for Unity's player: the scene, the frame loop (OnEnable, Start, Update, coroutines,
// OnGUI, Destroy at the end of the frame), the text screen that OnGUI draws, clicks by number, and
// the console that runs it all in real time. Tests step frames and click through the same calls.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		class Piece
		{
			public Rect rect;
			public string text;
			public bool button, picture, enabled, window;
			public int index;
			public float shown;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<Routine> routines = new List<Routine>();
		static List<Piece> pieces = new List<Piece>();
		// The draw index of the button printed as [n], at n - 1.
		static List<int> numbers = new List<int>();
		static Stack<(Rect, Rect, bool)> groups = new Stack<(Rect, Rect, bool)>();
		static Rect origin, clip;
		static bool window;
		static int buttons, target;

		public static List<string> log = new List<string>();
		public static string screen = "";

		public static void Log(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		// A new start of the player: no scene, prefs read again from their file.
		public static void Reset()
		{
			scene.Clear();
			destroyed.Clear();
			keys.Clear();
			routines.Clear();
			numbers.Clear();
			log.Clear();
			screen = "";
			PlayerPrefs.Reload();
			Application.platform = RuntimePlatform.Android;
			Social.localUser = new LocalUser();
			Social.reported.Clear();
		}

		// A prefab: an object outside the scene, only for Instantiate to clone.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		static Behaviour[] Behaviours()
		{
			return scene.SelectMany(o => o.components).OfType<Behaviour>().ToArray();
		}

		internal static void Send(Behaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			// What joined the scene wakes first, as a loaded scene does: OnEnable before any Start.
			foreach (Behaviour b in Behaviours().Where(b => !b.awake))
			{
				b.awake = true;
				if (b.enabled)
					Send(b, "OnEnable");
			}
			foreach (Behaviour b in Behaviours())
				if (b.enabled && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (Behaviour b in Behaviours())
				if (b.enabled && b.started)
					Send(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				r.wait -= deltaTime;
				if (!scene.Contains(r.owner.gameObject) || r.wait <= 0 && !Step(r))
					routines.Remove(r);
			}
			keys.Clear();
			Draw(-1);
			screen = Layout();
			Flush();
		}

		public static void Press(KeyCode key)
		{
			keys.Add(key);
		}

		// Clicks the button printed as [number] on the last screen, as a mouse event between frames.
		public static void Click(int number)
		{
			if (number < 1 || number > numbers.Count)
				return;
			Draw(numbers[number - 1]);
			Flush();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Step(r))
				routines.Add(r);
		}

		static bool Step(Routine r)
		{
			if (!r.steps.MoveNext())
				return false;
			r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}

		static void Flush()
		{
			foreach (GameObject o in destroyed)
			{
				scene.Remove(o);
				foreach (Behaviour b in o.components.OfType<Behaviour>())
					if (b.awake && b.enabled)
						Send(b, "OnDisable");
			}
			destroyed.Clear();
		}

		// One OnGUI pass; the button drawn as number `clicked` of the pass answers true.
		static void Draw(int clicked)
		{
			pieces.Clear();
			buttons = 0;
			target = clicked;
			foreach (Behaviour b in Behaviours())
				if (b.enabled && b.started)
				{
					GUI.enabled = true;
					GUI.skin = null;
					origin = new Rect();
					clip = new Rect(0, 0, Screen.width, Screen.height);
					window = false;
					groups.Clear();
					Send(b, "OnGUI");
				}
		}

		internal static bool Add(Rect rect, string text, bool button, bool picture = false)
		{
			Rect r = new Rect(rect.x + origin.x, rect.y + origin.y, rect.width, rect.height);
			Rect seen = Intersect(r, clip);
			float shown = Area(r) <= 0 ? 1 : Area(seen) / Area(r);
			pieces.Add(new Piece { rect = r, text = text, button = button, picture = picture, enabled = GUI.enabled, window = window, index = buttons, shown = shown });
			return button && buttons++ == target && GUI.enabled && shown > 0;
		}

		internal static void BeginGroup(Rect rect, bool isWindow)
		{
			groups.Push((origin, clip, window));
			origin = new Rect(origin.x + rect.x, origin.y + rect.y, 0, 0);
			clip = Intersect(clip, new Rect(origin.x, origin.y, rect.width, rect.height));
			window |= isWindow;
		}

		internal static void EndGroup()
		{
			(origin, clip, window) = groups.Pop();
		}

		static Rect Intersect(Rect a, Rect b)
		{
			float x = Math.Max(a.x, b.x), y = Math.Max(a.y, b.y);
			return new Rect(x, y, Math.Max(0, Math.Min(a.x + a.width, b.x + b.width) - x), Math.Max(0, Math.Min(a.y + a.height, b.y + b.height) - y));
		}

		static float Area(Rect r)
		{
			return r.width * r.height;
		}

		// The screens, then the window over them between two lines of "=".
		static string Layout()
		{
			numbers.Clear();
			string text = Lines(pieces.Where(p => !p.window).ToList());
			List<Piece> box = pieces.Where(p => p.window).ToList();
			return box.Count == 0 ? text : text + "=====\n" + Lines(box) + "=====\n";
		}

		// Top to bottom; a row takes what starts within its first item's height, left to right. A
		// picture with buttons drawn on it (a background) takes a line of its own.
		static string Lines(List<Piece> list)
		{
			list = list.Where(p => p.shown > 0 && p.text != "").OrderBy(p => p.rect.y).ThenBy(p => p.rect.x).ToList();
			StringBuilder text = new StringBuilder();
			List<Piece> row = new List<Piece>();
			foreach (Piece p in list)
			{
				Rect r = p.rect;
				bool under = p.picture && list.Any(o => o.button && o.rect.x >= r.x && o.rect.y >= r.y && o.rect.x + o.rect.width <= r.x + r.width && o.rect.y + o.rect.height <= r.y + r.height && Area(o.rect) < Area(r));
				if (under || row.Count > 0 && r.y >= row[0].rect.y + row[0].rect.height)
					Row(text, row);
				row.Add(p);
				if (under)
					Row(text, row);
			}
			Row(text, row);
			return text.ToString();
		}

		// A button as [n] and its text, or [-] where it can't be clicked; a partly clipped picture
		// with the part shown.
		static void Row(StringBuilder text, List<Piece> row)
		{
			if (row.Count == 0)
				return;
			List<string> parts = new List<string>();
			foreach (Piece p in row.OrderBy(p => p.rect.x))
			{
				string part = p.text.Replace("\n", " ");
				if (p.button && p.enabled)
				{
					numbers.Add(p.index);
					part = "[" + numbers.Count + "] " + part;
				}
				else if (p.button)
					part = "[-] " + part;
				if (p.picture && p.shown < 1)
					part += " " + (int)(p.shown * 100) + "%";
				parts.Add(part);
			}
			text.AppendLine(string.Join("  ", parts));
			row.Clear();
		}

		// The console: a screen is printed when it changes; a typed number clicks that button, "esc"
		// presses Escape, and the end of input quits.
		public static void Run()
		{
			BlockingCollection<string> input = new BlockingCollection<string>();
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					input.Add(line.Trim());
				input.CompleteAdding();
			}) { IsBackground = true }.Start();
			Stopwatch clock = Stopwatch.StartNew();
			string shown = null;
			while (true)
			{
				Frame((float)clock.Elapsed.TotalSeconds);
				clock.Restart();
				if (screen != shown)
					Console.Write("--------\n" + (shown = screen));
				if (input.IsCompleted)
					return;
				if (input.TryTake(out string command))
				{
					if (command == "esc")
						Press(KeyCode.Escape);
					else if (int.TryParse(command, out int number))
						Click(number);
				}
				Thread.Sleep(50);
			}
		}
	}
}
