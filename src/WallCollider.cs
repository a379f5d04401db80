/*
 * Sends cars entering the wall trigger back through RestartCar: bots at once, the player after a
 * delay with the camera detached meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallCollider : MonoBehaviour {
	float delayRestartCar = 2f;

	private void OnTriggerEnter(Collider col) {//если объект зашел в триггер
		if (col.GetComponent<FindParent> () != null)
			if (!col.GetComponent<FindParent> ()._parent.GetComponent<CarCharacteristics> ().isBot) {
				// Clearing the camera target stops it following the player car until the coroutine
				// restores it two seconds later.
				RCC_Camera.Instance.playerCar = null;
				StartCoroutine (DelayToRestartPlayerCar ());
			} else {
				col.GetComponent<FindParent> ()._parent.GetComponent<RCC_CarControllerV3> ().RestartCar ();
			}
	}

	private IEnumerator DelayToRestartPlayerCar() {
		yield return new WaitForSeconds (delayRestartCar);
		Main3D.Instance.playerCar.GetComponent<RCC_CarControllerV3> ().RestartCar ();
		RCC_Camera.Instance.playerCar = Main3D.Instance.playerCar.transform;
	}
}
