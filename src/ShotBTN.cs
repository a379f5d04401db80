using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

/// <summary>
/// Fire button for touch, plus the T key. It raises isPressShot while held and isEndPressShot on
/// release.
/// </summary>
public class ShotBTN : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public delegate void ShotBtn();  //делегат - коллектор методов
	public static event ShotBtn isPressShot;//событие - при нажатии на кнопку выстрела
	public static event ShotBtn isEndPressShot;//событие - при отпускании кнопки выстрела
	public static bool isPress;
	private bool mobilePress; //нажатие с помощью тачскрина

	private void Update() {

		// While the player's car is destroyed, the release event fires every frame and the button
		// stays released.
		if (Main3D.Instance.playerCar.GetComponent<Health> ().isDestroy) {//если машина уничтоена тогда кнопка обездвижена при условии отжатия ее
			mobilePress = false;
			isPress = false;
			if (isEndPressShot != null)
				isEndPressShot ();
			return;
		}
		// The keyboard is polled only when no touch is holding the button. Otherwise the no-key
		// branch would release a touch press on the next frame. While idle, isEndPressShot fires
		// every frame.
		if (!mobilePress)//если не нажата с помощью тачскрина
			if (Input.GetKey (KeyCode.T)) {//если нажата с помощью клавиатуры
				isPress = true;
				if (isPressShot != null)
					isPressShot (); //оповестить о нажатии кнопки выстрела
			} else {//иначе если нет нажатия
				isPress = false;
				if (isEndPressShot != null)
					isEndPressShot (); //оповестить о конце нажатия кнопки выстрела
			}
	}
	public void OnPointerDown(PointerEventData eventData) { //нажатие на кнопку с помощью тачскрина
		if (Main3D.Instance.playerCar.GetComponent<Health> ().isDestroy) {//если машина уничтоена тогда кнопка обездвижена при условии отжатия ее
			mobilePress = false;
			isPress = false;
			if (isEndPressShot != null)
				isEndPressShot ();
			return;
		}
		// A second pointer-down while already pressed is ignored, so isPressShot fires only once
		// per touch.
		if (!isPress) {
			isPress = true;
			mobilePress = true;
			if (isPressShot != null)
				isPressShot (); //оповестить методы
		}
	}
	public void OnPointerUp(PointerEventData eventData) { //отпускание кнопки с помощью тачскрина
		if (Main3D.Instance.playerCar.GetComponent<Health> ().isDestroy) {//если машина уничтоена тогда кнопка обездвижена при условии отжатия ее
			mobilePress = false;
			isPress = false;
			if (isEndPressShot != null)
				isEndPressShot ();
			return;
		}
		if (isPress) {
			mobilePress = false;
			isPress = false;
			if (isEndPressShot != null)
				isEndPressShot (); //оповещение методов
		}
	}

	private void DestroyPlayerState() {//если машина уничтожена тогда кнопка обездвижена при условии отжатия ее
		if (Main3D.Instance.playerCar.GetComponent<Health> ().isDestroy) {
			mobilePress = false;
			isPress = false;
			if (isEndPressShot != null)
				isEndPressShot ();
			return;
		}
	}
}
