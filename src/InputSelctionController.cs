/*
 * Makes its Button toggle between tilt and touch-and-drag paddle control. The choice is stored
 * under the InputType PlayerPrefs key, which Paddle reads every frame. Awake restores the saved
 * choice, or stores Tilt when no key exists yet. After that, each click switches to the other
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputSelctionController : MonoBehaviour {
	
		public Sprite Touch;
		public Sprite Tilt;


		InputType iType;
		//размещаем UI компоненты
		Button button;
		Image image;
		Text text;

		void Awake(){
				//находим UI компоненты
				image = transform.FindChild("Image").GetComponent<Image> ();
				text = transform.FindChild ("Text").GetComponent<Text> ();
				button = GetComponent<Button> ();
				button.onClick.AddListener (()=>ToggleButton());
				//состояние при запуске
				if (!PlayerPrefs.HasKey ("InputType"))
						PlayerPrefs.SetInt ("InputType", (int)InputType.Tilt);
				else
						SwitchInputType ((InputType)PlayerPrefs.GetInt ("InputType"));
		}
		
		void ToggleButton(){
				if (iType == InputType.Tilt)
						SwitchInputType (InputType.Touch);
				else
						SwitchInputType (InputType.Tilt);
		}

		void SwitchInputType(InputType type){
				// Does nothing when the requested type equals the current one, so the icon, label
				// and saved value change only on a real switch.
				if (iType != type) {
						iType = type;
						//следим за кликами по кнопкам и прорисовываем состояние
						switch (iType) {
						case InputType.Tilt: image.sprite = Tilt; text.text = "Tilt"; break;
						case InputType.Touch: image.sprite = Touch; text.text = "Touch & Drag"; break;
						}
						//записываем данные
						PlayerPrefs.SetInt ("InputType", (int)iType);
						PlayerPrefs.Save ();
				}
		}
}
