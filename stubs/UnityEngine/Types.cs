// Stand-in for the Unity engine (not Unity): values, time, input, screen, scenes, saved settings,
// resources, the web request and the few components the scripts use. There is no renderer, sound
// device or physics; the host sets input, screen size and bundle identifier.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp(t, 0f, 1f);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int Max(int a, int b) { return a > b ? a : b; }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		// The upper bound is exclusive, as with Unity's int Range.
		public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float time { get { return (float)EngineHost.time; } }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	// The host holds keys and buttons and sets axes and the mouse; a key or button is down in its first frame only.
	public static class Input
	{
		private static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();

		public static Vector3 mousePosition { get; set; }

		public static bool GetKeyDown(KeyCode key) { return Down(keys, key); }

		public static float GetAxisRaw(string axisName) { float value; return axes.TryGetValue(axisName, out value) ? value : 0f; }

		public static bool GetButton(string buttonName) { return buttons.ContainsKey(buttonName); }

		public static bool GetButtonDown(string buttonName) { return Down(buttons, buttonName); }

		public static void SetKey(KeyCode key, bool held) { Hold(keys, key, held); }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static void SetButton(string buttonName, bool held) { Hold(buttons, buttonName, held); }

		// A held key or button keeps the frame it went down in: the next one.
		private static void Hold<T>(Dictionary<T, int> held, T name, bool down)
		{
			if (!down) held.Remove(name);
			else if (!held.ContainsKey(name)) held[name] = EngineHost.frameCount + 1;
		}

		private static bool Down<T>(Dictionary<T, int> held, T name) { int frame; return held.TryGetValue(name, out frame) && frame == EngineHost.frameCount; }

		internal static void Clear()
		{
			keys.Clear();
			axes.Clear();
			buttons.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		public static string bundleIdentifier = "com.example.shooter";

		public static string loadedLevelName { get; internal set; }

		// Unloads the scene but for the kept objects and builds the scene the host registered under the name.
		public static void LoadLevel(string name) { EngineHost.LoadScene(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Values are kept in a file beside the running program, so they stay between runs.
	public static class PlayerPrefs
	{
		private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) { int value; return Values.TryGetValue(key, out value) ? value : defaultValue; }

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		private static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(values)); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// Text resources are read from Resources/<path>.txt beside the running program.
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
		}
	}

	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A real HTTP GET; a coroutine that yields it resumes once it is done. On any failure text is empty.
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task<string> request;

		public WWW(string url)
		{
			request = Get(url);
		}

		private static async Task<string> Get(string url)
		{
			try
			{
				return await client.GetStringAsync(url);
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		internal bool isDone { get { return request.IsCompleted; } }

		public string text { get { return request.Result; } }
	}

	// No sound device: a source only keeps whether it plays.
	public class AudioSource : Behaviour
	{
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	// An orthographic camera: orthographicSize world units from the middle to the top of the screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		private float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x * PixelsPerUnit + Screen.width / 2f, offset.y * PixelsPerUnit + Screen.height / 2f, offset.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, position.z);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider : Behaviour
	{
	}
}

// Only named by usings; a namespace needs a type to reach other assemblies.
namespace UnityEngine.UI
{
	internal static class Namespace
	{
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class Namespace
	{
	}
}
