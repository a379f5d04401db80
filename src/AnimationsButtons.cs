using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationsButtons : MonoBehaviour {
	public List<GameObject> lights;
	private GameObject activeLight;
	public GameObject reflection;
	private void OnEnable() {
		StartCoroutine (MoveLights ()); //коуотин семейства функций действия анимации кнопок меню
	}
	/// <summary>
	/// Every 3 s one random light (the list must not be empty) sweeps to x = 500 in 1 s and then
	/// jumps back to -500. The light is assumed to start at -500.
	/// </summary>
	private IEnumerator MoveLights() {
		activeLight = lights [Random.Range (0, lights.Count)]; //активное свечение выбирается из списка свечений по рандому
		yield return new WaitForSeconds (1);

		LeanTween.moveLocalX (activeLight, 500, 1f) //по иксу свечение смещается координатно от - 500 до 500, затем обнуляется и координата и запускается коуотин добавляя новое произвольное значение светящегося слова
			.setEase (LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (2);
		activeLight.transform.localPosition = new Vector2 (-500,0);
		// Each pass starts the next one as a new coroutine, and every OnEnable starts another
		// chain.
		StartCoroutine (MoveLights ());
	}
}
