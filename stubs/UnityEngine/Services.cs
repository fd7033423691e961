// Stands in for the Unity engine: time, input, stored preferences, resources and scene loads.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Time
{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;

		public static float deltaTime { get { return Engine.fixedStep ? fixedDeltaTime : fixedDeltaTime * timeScale; } }
}

public enum KeyCode
{
		Escape,
		W,
		LeftArrow,
		RightArrow
}

public enum TouchPhase
{
		Began,
		Moved
}

public struct Touch
{
		public int tapCount;
		public TouchPhase phase;
		public Vector2 deltaPosition;
}

// The host sets what is pressed and touched for the next frame; the acceleration stays.
public static class Input
{
		internal static List<KeyCode> keys = new List<KeyCode> ();
		public static Touch[] touches { get; internal set; } = new Touch [0];
		public static Vector3 acceleration { get; internal set; }

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index)
		{
				return touches [index];
		}

		public static bool GetKeyDown (KeyCode key)
		{
				return keys.Contains (key);
		}

		public static float GetAxis (string axisName)
		{
				return axisName == "Horizontal" ? (GetKeyDown (KeyCode.RightArrow) ? 1 : 0) - (GetKeyDown (KeyCode.LeftArrow) ? 1 : 0) : 0;
		}
}

// Ints by key; Save writes them to the file that the host names, which the next run reads.
public static class PlayerPrefs
{
		internal static SortedDictionary<string, int> values = new SortedDictionary<string, int> ();
		static string file;

		internal static void Open (string path)
		{
				file = path;
				values.Clear ();
				if (path != null && File.Exists (path))
						foreach (string line in File.ReadAllLines (path))
								values [line.Split (' ') [0]] = int.Parse (line.Split (' ') [1]);
		}

		public static bool HasKey (string key)
		{
				return values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
				return values.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value)
		{
				values [key] = value;
		}

		public static void Save ()
		{
				if (file != null)
						File.WriteAllLines (file, values.Select (v => v.Key + " " + v.Value));
		}
}

public static class Resources
{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path)
		{
				return assets.GetValueOrDefault (path);
		}
}

public static class Application
{
		public static int loadedLevel { get { return Engine.level; } }

		// The load takes place at the end of the frame.
		public static void LoadLevel (int index)
		{
				Engine.loading = index;
		}

		public static void LoadLevel (string name)
		{
				LoadLevel (Engine.Index (name));
		}
}
