/*
 * Rotates the spinner about local Z by three degrees per frame from its starting angle, so spin
 * speed follows frame rate.
 */
using UnityEngine;

public class Radar : MonoBehaviour {
	public GameObject spinner;
	private float zRotation;
	private void Start() {
		zRotation = spinner.transform.localEulerAngles.z;
	}
	void Update () {
		spinner.transform.localRotation = Quaternion.Euler(0, 0, zRotation); //вращает луч радара
		zRotation -= 3;
	}
}
