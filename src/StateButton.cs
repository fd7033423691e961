using System;
using UnityEngine.UI;

/// <summary>
/// A Button that tells whether it is interactable: once for the state it starts in, and again
/// on each change.
/// </summary>
public class StateButton : Button
{
		public event Action<bool> OnTransition;
		bool told;
		bool state;

		void Update ()
		{
				if (told && state == interactable)
						return;
				told = true;
				state = interactable;
				if (OnTransition != null)
						OnTransition (state);
		}
}
