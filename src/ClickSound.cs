/*
 * Plays a chosen clip whenever the sibling Button is clicked, using an AudioSource it adds to the
 * object in Start; both properties look their components up again on every access.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour {
		private Button button{ get { return GetComponent<Button>(); } }
		private AudioSource Source{ get { return GetComponent<AudioSource>(); } }
		public AudioClip sound;

		// Use this for initialization
		void Start () {
				gameObject.AddComponent<AudioSource>();
				Source.clip = sound;
				Source.playOnAwake = false;
				button.onClick.AddListener(()=>{PlaySound();});
		}
		
		void PlaySound(){
				Source.PlayOneShot(sound);

		}
}
