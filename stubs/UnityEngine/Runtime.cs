// Stand-in for the Unity engine's runtime services (UnityEngine): Time, Input, Screen,
// Application, PlayerPrefs, JsonUtility, Resources, Debug and the attributes the scripts use.
// Host-side API: Input.Touch and Input.PressKey, PlayerPrefs.Open, Resources.Register.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Simulated time: the host's frames, never the wall clock.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float smoothDeltaTime;
		public static float time;
		public static float realtimeSinceStartup;

		internal static void Advance(float frame)
		{
			realtimeSinceStartup += frame;
			// smoothDeltaTime equals deltaTime here, with no smoothing as in Unity.
			deltaTime = smoothDeltaTime = frame * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = smoothDeltaTime = 0;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Escape = 27
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool _touched;
		static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 can read as pressed in this stub; Unity reports buttons 1 and 2 as
			// well.
			return button == 0 && _touched;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _keys.Contains(key);
		}

		/// <summary>
		/// A touch at screen pixel x, y during the next frame.
		/// </summary>
		public static void Touch(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			_touched = true;
		}

		public static void PressKey(KeyCode key)
		{
			_keys.Add(key);
		}

		internal static void Clear()
		{
			_touched = false;
			_keys.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size here, unlike Unity, where these follow the actual display.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum RuntimePlatform
	{
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever the machine; Unity reports the platform it
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
	}

	/// <summary>
	/// In memory, written through to a file when the host names one.
	/// </summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store _store = new Store();
		static string _file;

		/// <summary>
		/// Host-side: starts from the file's values (or none) and writes every change to it.
		/// </summary>
		public static void Open(string file)
		{
			_file = file;
			_store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return _store.ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_store.ints[key] = value;
			Save();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return _store.strings.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			_store.strings[key] = value;
			Save();
		}

		public static void Save()
		{
			if (_file != null)
				File.WriteAllText(_file, JsonSerializer.Serialize(_store));
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), _options);
		}

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, _options);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			_assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return _assets.TryGetValue(path, out Object asset) ? asset : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here; Unity adds the required component to the object along with the
		/// script.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}
