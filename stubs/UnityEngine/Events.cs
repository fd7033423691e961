// Stands in for the Unity engine: UI events.
namespace UnityEngine.Events;

public delegate void UnityAction ();

public class UnityEvent
{
		UnityAction calls;

		public void AddListener (UnityAction call)
		{
				calls += call;
		}

		public void Invoke ()
		{
				if (calls != null)
						calls ();
		}
}
