/*
 * Waits delayTime seconds of scaled time, then loads the scene at build index 2.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

		public float delayTime = 10;
		IEnumerator Start () {
				yield return new WaitForSeconds(delayTime);
				//Загрузка экрана уровней
				Application.LoadLevel(2);
		}

}
