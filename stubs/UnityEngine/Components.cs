// Stands in for the Unity engine: physics, particles, rendering and sound components, and assets.
using System;

namespace UnityEngine;

public class Rigidbody : Component
{
		public float maxDepenetrationVelocity;
		Vector3 velocity;

		// The mass is 1.
		public void AddForce (Vector3 force)
		{
				velocity = velocity + force * Time.fixedDeltaTime;
		}

		void FixedUpdate ()
		{
				transform.Translate (velocity * Time.fixedDeltaTime);
		}
}

// There is no collision detection: the host sends contacts.
public class Collider : Component
{
}

public class Collision
{
		public GameObject gameObject { get; private set; }

		internal Collision (GameObject other)
		{
				gameObject = other;
		}
}

public class ParticleSystem : Component
{
		float duration = 1, played;

		public bool isStopped { get { return played >= duration - 0.0001f; } }

		void Update ()
		{
				played += Time.deltaTime;
		}
}

public class MeshRenderer : Component
{
		public Material sharedMaterial;

		public Material material
		{
				get { return sharedMaterial; }
				set { sharedMaterial = value; }
		}
}

public class Material : Object
{
}

public class Sprite : Object
{
}

public class AudioClip : Object
{
}

// Each sound that starts, stops or plays once goes to the engine's log.
public class AudioSource : Component
{
		public AudioClip clip;
		public bool playOnAwake = true;

		void Awake ()
		{
				if (playOnAwake && clip != null)
						Play ();
		}

		public void Play ()
		{
				Engine.log.Add ("play " + clip.name);
		}

		public void Stop ()
		{
				Engine.log.Add ("stop " + clip.name);
		}

		public void PlayOneShot (AudioClip clip)
		{
				Engine.log.Add ("once " + clip.name);
		}
}

public class WaitForSeconds
{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
				this.seconds = seconds;
		}
}

public class RequireComponent : Attribute
{
		internal Type type;

		public RequireComponent (Type type)
		{
				this.type = type;
		}
}
