/*
 * Links a car's collider object to its CarCharacteristics: registers itself as mainCollider on
 * enable and copies renderer visibility into isVisible.
 */
using UnityEngine;

public class FindParent : MonoBehaviour {

	public GameObject _parent;

	void OnEnable () {
		_parent.GetComponent<CarCharacteristics> ().mainCollider = gameObject;
	}

	void OnBecameVisible(){
		if (_parent.GetComponent<CarCharacteristics> () != null) {
			_parent.GetComponent<CarCharacteristics> ().isVisible = true;
		}
	}

	void OnBecameInvisible(){
		if (_parent.GetComponent<CarCharacteristics> () != null) {
			_parent.GetComponent<CarCharacteristics> ().isVisible = false;
		}

	}
}
