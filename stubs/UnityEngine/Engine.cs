// Stands in for the Unity engine: the player loop that the host drives, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

internal static class Engine
{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static List<string> log = new List<string> ();
		internal static bool building, fixedStep;
		internal static int level, loading = -1, loads;
		static (string name, Action build)[] scenes;
		static double now;
		static List<Routine> routines = new List<Routine> ();

		class Routine
		{
				public Component owner;
				public IEnumerator steps;
				public double due;
		}

		// Sets the build list and the PlayerPrefs file (none: nothing is saved), then loads scene 0.
		internal static void Start (string prefs, params (string name, Action build)[] list)
		{
				scenes = list;
				PlayerPrefs.Open (prefs);
				Time.timeScale = 1;
				Input.acceleration = new Vector3 ();
				Load (0);
		}

		internal static int Index (string name)
		{
				return Array.FindIndex (scenes, s => s.name == name);
		}

		// Destroys the old scene, builds the new one with its fields set, and only then wakes it.
		internal static void Load (int index)
		{
				foreach (GameObject g in scene.ToArray ())
						Kill (g);
				loading = -1;
				loads++;
				level = index;
				building = true;
				scenes [index].build ();
				building = false;
				Awake (0);
				Flush ();
		}

		// Prefabs are assets: outside the scene, only copied.
		internal static GameObject Prefab (GameObject asset)
		{
				scene.Remove (asset);
				foreach (Transform child in asset.transform.children)
						Prefab (child.gameObject);
				return asset;
		}

		/// <summary>
		/// Every component is woken here, active or not, unlike Unity, which does not wake an
		/// inactive object until it is first activated.
		/// </summary>
		internal static void Awake (int first)
		{
				foreach (GameObject g in scene.GetRange (first, scene.Count - first))
						foreach (Component c in g.components.ToArray ())
								Call (c, "Awake");
		}

		internal static void Frame ()
		{
				// Each frame is exactly fixedDeltaTime scaled by timeScale and runs FixedUpdate
				// once. In Unity, by contrast, frame length varies and FixedUpdate runs zero or
				// more times a frame.
				now += Time.fixedDeltaTime * Time.timeScale;
				foreach (Component c in Live ())
						if (!c.started && c.gameObject.activeInHierarchy) {
								c.started = true;
								if (Call (c, "Start") is IEnumerator steps)
										Run (c, steps);
						}
				if (Time.timeScale > 0) {
						fixedStep = true;
						Send ("FixedUpdate");
						fixedStep = false;
				}
				Send ("Update");
				// Routines keep stepping while their object is inactive, unlike Unity, which stops
				// an object's coroutines when it is deactivated.
				foreach (Routine r in routines.ToArray ())
						if (r.owner.destroyed)
								routines.Remove (r);
						else if (r.due <= now + 0.0001f)
								Step (r);
				Send ("LateUpdate");
				Flush ();
				if (loading >= 0)
						Load (loading);
				Input.keys.Clear ();
				Input.touches = new Touch [0];
		}

		internal static void Run (Component owner, IEnumerator steps)
		{
				Routine r = new Routine { owner = owner, steps = steps };
				routines.Add (r);
				Step (r);
		}

		static void Step (Routine r)
		{
				if (r.steps.MoveNext ())
						r.due = now + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
				else
						routines.Remove (r);
		}

		// Reaches private methods by name, as a message does.
		internal static object Call (Component c, string message, params object[] args)
		{
				MethodInfo m = c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				return m == null ? null : m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}

		static List<Component> Live ()
		{
				List<Component> all = new List<Component> ();
				foreach (GameObject g in scene)
						all.AddRange (g.components);
				return all;
		}

		static void Send (string message)
		{
				foreach (Component c in Live ())
						if (c.started && c.gameObject.activeInHierarchy)
								Call (c, message);
		}

		static void Flush ()
		{
				foreach (Object o in doomed)
						Kill (o);
				doomed.Clear ();
		}

		static void Kill (Object o)
		{
				o.destroyed = true;
				if (o is Component c) {
						c.gameObject.components.Remove (c);
				} else if (o is GameObject g) {
						scene.Remove (g);
						foreach (Component k in g.components)
								k.destroyed = true;
						foreach (Transform child in g.transform.children.ToArray ())
								Kill (child.gameObject);
						g.transform.parent?.children.Remove (g.transform);
				}
		}
}
