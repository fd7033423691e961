/*
 * Any collider entering this trigger costs the player one life.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour
{

		private void OnTriggerEnter (Collider col)
		{
	
				GM.instance.LoseLife ();
		}

}
