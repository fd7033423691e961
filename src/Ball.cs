/*
 * Holds the ball on the paddle's x position until a touch double tap launches it, after which the
 * Rigidbody moves it. FixedUpdate sets Time.timeScale to 1 and runs the touch handler each physics
 * step. Start caches the Rigidbody and finds the paddle. The game manager calls SetPaddle again on
 * each respawned ball.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
		private float ballInitialVelocity = 100f;
		private Rigidbody rb; 
		/// <summary>
		/// Set to true on launch and never cleared here, so each ball object launches once; after a
		/// lost life a new ball is spawned instead.
		/// </summary>
		private bool ballInPlay;
		private Transform Paddle; 

		private void Awake ()
		{

				transform.position = new Vector3 (0, -8, 0);
		}

		private void FixedUpdate ()
		{
				Time.timeScale = 1;
				AndroidFunction ();
		}

		void Start ()
		{
				rb = GetComponent<Rigidbody> ();
				SetPaddle ();
				rb.maxDepenetrationVelocity = 5;
		}

		public void SetPaddle ()
		{
				// Looks the paddle up by object name, which works because the game manager renames
				// each paddle clone to the prefab's name.
				Paddle = GameObject.Find ("Paddle").transform;
				transform.position = new Vector3 (Paddle.transform.position.x, transform.position.y, transform.position.z);
				
		}

		private void PCFunction ()
		{
				if (!ballInPlay) {
						if (Input.GetKeyDown (KeyCode.W)) {
								ballInPlay = true;
								rb.AddForce (new Vector3 (ballInitialVelocity, ballInitialVelocity, 0) * Time.fixedDeltaTime * ballInitialVelocity);
						} else
								transform.position = new Vector3 (Paddle.transform.position.x, transform.position.y, transform.position.z); 

				}
		}

		private void AndroidFunction ()
		{
				if (!ballInPlay && Input.touchCount > 0) {
						if (Input.touches [0].tapCount >= 2) {
								ballInPlay = true;
								// Inside FixedUpdate, Time.deltaTime returns the fixed step. With
								// a 0.02 s step the force is (100,100,0) × 0.02 × 100 =
								// (200,200,0), a diagonal push up and to the right.
								rb.AddForce (new Vector3 (ballInitialVelocity, ballInitialVelocity, 0) * Time.deltaTime * ballInitialVelocity);
						}  else
								transform.position = new Vector3 (Paddle.transform.position.x, transform.position.y, transform.position.z);
				}
		}
}
