/*
 * Resets any car whose collider object tagged "enemie" enters this trigger, reaching its car
 * controller through that collider's FindParent link.
 */
using UnityEngine;

public class RespawnObjects : MonoBehaviour {
	private void OnTriggerEnter(Collider collision) { //если объект зашел в триггер
		print(collision.gameObject.tag + " " + collision.gameObject.name);
		if (collision.gameObject.tag == "enemie")
			if (collision.gameObject.GetComponent<FindParent>() != null) {
				collision.gameObject.GetComponent<FindParent> ()._parent.GetComponent<RCC_CarControllerV3> ().RestartCar ();
			}
	}
}
