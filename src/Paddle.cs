/*
 * Moves the paddle along x at a fixed height of −9.5, clamped to −7.5…7.5, with the control scheme
 * chosen each frame from the saved InputType. A ball collision plays the paddle sound only while
 * the effects setting is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Paddle : MonoBehaviour
{
		float paddleSpeed;
		private Vector3 playerPos = new Vector3 (0, -9.5f, 0);
		AudioSource paddleSound;

		private void Awake ()
		{	
				paddleSound = GetComponent<AudioSource> ();
				transform.position = new Vector3 (0, -9.5f, 0);
		}

		private void Update ()
		{
				// The setting is read every frame, so a change made in the input selection menu
				// takes effect at once; any value other than Tilt or Touch leaves the paddle
				// still.
				InputType iType = (InputType)PlayerPrefs.GetInt ("InputType");
				switch (iType) {
				case InputType.Tilt:
						Accellometer ();
						break;
				case InputType.Touch:
						TouchPaddle ();
						break;
				}
		}

		private void Keyboard ()
		{		
				//скорость платформы
				paddleSpeed = 0.5f;
				//позиция платфомры на осии х
				float xPos = transform.position.x + (Input.GetAxis ("Horizontal") * paddleSpeed);
				playerPos = new Vector3 (Mathf.Clamp (xPos, -7.5f, 7.5f), -9.5f, 0f);
				transform.position = playerPos;
		}
		//столкновения платформы с мячом
		void OnCollisionEnter (Collision other)
		{
				if ((other.gameObject.tag == "Ball") && (PlayerPrefs.GetInt ("EffectsMusic") == 1))
						paddleSound.PlayOneShot (paddleSound.clip);

		}
		//что происходит при касании
		public void TouchPaddle ()
		{
				float paddleFactor = 0.2f;
				if ((Input.touchCount > 0) && ((Input.GetTouch (0).phase == TouchPhase.Moved))) {
						// Only a moving first touch counts; for example, a 20-pixel drag shifts
						// the paddle 20 × 0.2 = 4 units.
						float xPos = transform.position.x + (Input.GetTouch (0).deltaPosition.x * paddleFactor);
						transform.position = new Vector3 (Mathf.Clamp (xPos, -7.5f, 7.5f), -9.5f, 0);
				}
		}

		//что происходит если акселерометр
		public void Accellometer ()
		{
				paddleSpeed = 4f;
				// The movement is per frame, not scaled by time: a tilt reading of 0.5 moves the
				// paddle 2 units each frame until the clamp stops it.
				float xPos = transform.position.x + (Input.acceleration.x * paddleSpeed);
				transform.position = new Vector3 (Mathf.Clamp (xPos, -7.5f, 7.5f), -9.5f, 0f);
		}


}
