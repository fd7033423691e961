/*
 * Moves the object down at 5 units per second and destroys it below y = −12 or when a
 * Paddle-tagged object touches it; from y = 0 that takes 2.4 s.
 */
using UnityEngine;

public class Falling : MonoBehaviour
{
		private float speed = 5;

		private void FixedUpdate ()
		{
				if (transform.position.y > -12)
						transform.Translate (-Vector3.up * Time.fixedDeltaTime * speed);
				else
						Destroy (gameObject);
		}

		private void OnTriggerEnter (Collider other)
		{	
				if (other.gameObject.CompareTag ("Paddle"))
						Destroy (gameObject);
		}
}
