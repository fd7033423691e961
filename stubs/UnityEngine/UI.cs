// Stands in for the Unity engine: the UI components.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : MonoBehaviour
{
		public UnityEvent onClick = new UnityEvent ();
		public bool interactable = true;
}

public class Image : Component
{
		public Sprite sprite;
		public Color32 color;
}

public class Text : Component
{
		public string text;
}
