using UnityEngine;
using UnityEngine.UI;
public class LevelButtonNew :MonoBehaviour{
		private Color32 activeColor;
		private Color32 disabledColor;
		//доступ к UI элементам
		public Text LevelText;
		private Image mainBackground;
		private Image starBackground;
		//доступ к переходам между состояниями StateButton
		private StateButton sButton;
		//изменение всего,зависящего от доступности уровня
		public int unlocked;
		public GameObject Star1,Star2,Star3;
		//нахождение и присваивание всего необходимого
		public void Awake(){
				// Red at alpha 172 when active, darker red at alpha 195 when disabled.
				activeColor=new Color32(255,0,0,172);
				disabledColor=new Color32(111,0,0,195);
				mainBackground=transform.FindChild("Panel").GetComponent<Image>();
				starBackground=transform.FindChild("StarPanel").GetComponent<Image>();
				// Both child panels and the StateButton must exist, or Awake throws.
				sButton=GetComponent<StateButton>();
				//добавление функции в делегат,чтобы не оставлять лишних зависимостей от StateButton
				sButton.OnTransition+=OnTransition;
		}
		//функция,которая выполняется благодаря делегату,когда переходим из одного состояния в другое
		public void OnTransition(bool status){
				// True paints both panels active. False paints them disabled.
				if(status){
						mainBackground.color=activeColor;
						starBackground.color=activeColor;
				}else{
						mainBackground.color=disabledColor;
						starBackground.color=disabledColor;
				}
		}
}
