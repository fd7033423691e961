// Stands in for the Unity engine: objects, components and behaviours.
using System.Collections;

#pragma warning disable 660, 661
namespace UnityEngine;

public class Object
{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// The rotation is ignored and the original must be a GameObject, unlike Unity, which
		/// applies the rotation and also copies components.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
				int first = Engine.scene.Count;
				GameObject copy = ((GameObject)original).Copy (null);
				copy.name = original.name + "(Clone)";
				copy.transform.position = position;
				Engine.Awake (first);
				return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj)
		{
				Engine.doomed.Add (obj);
		}

		static bool Gone (Object obj)
		{
				return (object)obj == null || obj.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
				return Gone (a) || Gone (b) ? Gone (a) && Gone (b) : (object)a == b;
		}

		public static bool operator != (Object a, Object b)
		{
				return !(a == b);
		}
}

public class Component : Object
{
		public GameObject gameObject { get; internal set; }
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
				return gameObject.GetComponent<T> ();
		}

		public bool CompareTag (string tag)
		{
				return gameObject.CompareTag (tag);
		}

		internal Component Copy (GameObject owner)
		{
				Component copy = (Component)MemberwiseClone ();
				copy.gameObject = owner;
				return copy;
		}
}

public class MonoBehaviour : Component
{
		public void Invoke (string methodName, float time)
		{
				Engine.Run (this, Later (methodName, time));
		}

		IEnumerator Later (string methodName, float time)
		{
				yield return new WaitForSeconds (time);
				Engine.Call (this, methodName);
		}
}
