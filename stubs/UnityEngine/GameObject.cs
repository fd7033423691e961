// Stands in for the Unity engine: the game object, its transform and the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject : Object
{
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
				this.name = name;
				transform = new Transform { gameObject = this };
				components.Add (transform);
				Engine.scene.Add (this);
		}

		public bool activeInHierarchy
		{
				get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
				// No OnEnable or OnDisable is sent here, unlike Unity.
				active = value;
		}

		// An active scene object by name, or by its path from a root when it starts with '/'.
		public static GameObject Find (string name)
		{
				Transform path = name.StartsWith ("/") ? Transform.Path (null, name.Substring (1)) : null;
				foreach (GameObject g in Engine.scene)
						if (g.activeInHierarchy && (path == null ? g.name == name : g.transform == path))
								return g;
				return null;
		}

		public T GetComponent<T> () where T : Component
		{
				return (T)components.Find (c => c is T);
		}

		public T AddComponent<T> () where T : Component
		{
				return (T)AddComponent (typeof (T));
		}

		Component AddComponent (Type type)
		{
				foreach (RequireComponent need in type.GetCustomAttributes (typeof (RequireComponent), true))
						if (!components.Exists (c => need.type.IsInstanceOfType (c)))
								AddComponent (need.type);
				Component added = (Component)Activator.CreateInstance (type);
				added.gameObject = this;
				// A RectTransform takes the place of the Transform.
				if (added is Transform) {
						components [0] = transform = (Transform)added;
				} else
						components.Add (added);
				if (!Engine.building)
						Engine.Call (added, "Awake");
				return added;
		}

		public bool CompareTag (string tag)
		{
				return this.tag == tag;
		}

		public void SendMessage (string methodName, object value)
		{
				// A message that no component takes is dropped silently here, unlike Unity, where
				// SendMessage logs an error by default.
				if (activeInHierarchy && !destroyed)
						foreach (Component c in components.ToArray ())
								Engine.Call (c, methodName, value);
		}

		internal GameObject Copy (Transform parent)
		{
				GameObject copy = new GameObject (name) { tag = tag, active = active };
				copy.components = components.ConvertAll (c => c.Copy (copy));
				copy.transform = (Transform)copy.components [0];
				copy.transform.children = new List<Transform> ();
				copy.transform.parent = parent;
				if (parent != null)
						parent.children.Add (copy.transform);
				foreach (Transform child in transform.children)
						child.gameObject.Copy (copy.transform);
				return copy;
		}
}

public class Transform : Component
{
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();
		Vector3 local;

		public Vector3 position
		{
				get { return parent == null ? local : parent.position + local; }
				// Only the parent's position is added, unlike Unity, where the parent's rotation
				// and scale also apply.
				set { local = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
				return children [index];
		}

		public void SetParent (Transform parent)
		{
				// The old parent keeps this transform among its children here, unlike Unity, which
				// removes it from there.
				Vector3 at = position;
				this.parent = parent;
				if (parent != null)
						parent.children.Add (this);
				position = at;
		}

		// A path that starts with '/' starts at a scene root object.
		public Transform Find (string path)
		{
				return path.StartsWith ("/") ? Path (null, path.Substring (1)) : Path (this, path);
		}

		public Transform FindChild (string path)
		{
				return Find (path);
		}

		internal static Transform Path (Transform from, string path)
		{
				foreach (string part in path.Split ('/')) {
						List<Transform> among = from == null ? Engine.scene.ConvertAll (g => g.transform).FindAll (t => t.parent == null) : from.children;
						from = among.Find (t => t.gameObject.name == part);
						if (from == null)
								return null;
				}
				return from;
		}

		public void Translate (Vector3 translation)
		{
				position = position + translation;
		}
}

public class RectTransform : Transform
{
}
