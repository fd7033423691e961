/*
 * Destroys its own GameObject in the first LateUpdate after the attached ParticleSystem reports it
 * has stopped.
 */
using UnityEngine;

public class AutoDestroyParticle : MonoBehaviour
{

		private ParticleSystem pSystem;

		void Start ()
		{
				pSystem = GetComponent<ParticleSystem> ();
		}

		void LateUpdate ()
		{
				if (pSystem.isStopped)
						Destroy (gameObject);
		}
}
