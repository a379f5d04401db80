/*
 * Keeps a lock-on marker over the target of the player car's self-guided rocket, and drops the
 * lock when that target is too far away. The weapon swap in CarCharacteristics shows and hides the
 * marker through the shared Instance.
 */
using UnityEngine;

public class AIMPosition : MonoBehaviour {
	public static AIMPosition Instance;

	public GameObject root;

	public GameObject mainTarget;
	public Camera mainCam3D;
	public Camera mainCam2D;



	public Sprite deafaultTarget;
	public Sprite capturedTarget;

	public GameObject aim;

	GameObject target;

	void Start () {
		// Only the first instance to start becomes the shared Instance.
		if (Instance == null) {
			Instance = this;
		}
		mainCam3D = Dashboard.Instance.mainCam3D.GetComponent<Camera> ();
		mainCam2D = Dashboard.Instance.mainCam2D.GetComponent<Camera> ();
	}

	public void ShowAIM(){
		root.SetActive (true);
	}

	public void HideAIM(){
		root.SetActive (false);
	}

	void Update () {
		if (Main3D.Instance.playerCar.GetComponent<CarCharacteristics> ().selfGuidedRocket.GetComponent<SelfGuidedWeapon> ().SingleTarget != null) {
			mainTarget = Main3D.Instance.playerCar.GetComponent<CarCharacteristics> ().selfGuidedRocket.GetComponent<SelfGuidedWeapon> ().SingleTarget;
			float distance = Vector3.Distance (mainCam3D.transform.position, mainTarget.transform.position);
			if (distance < 70) {
				// The target's viewport position from the 3D camera is reused in the 2D camera,
				// then the marker is lifted by 500/distance: 50 units at distance 10, about 7 at
				// 69.
				Vector3 screenPosition = mainCam3D.WorldToViewportPoint (mainTarget.transform.position);
				root.transform.position = mainCam2D.ViewportToWorldPoint (new Vector3 (screenPosition.x, screenPosition.y, 0));
				root.transform.localPosition = new Vector2 (root.transform.localPosition.x, root.transform.localPosition.y + 500 / distance);
				root.transform.localScale = new Vector2(0.7f, 0.7f);
			}else{
				// At 70 units or more, the lock is cleared and the rocket's timer restarts from
				// zero.
				Main3D.Instance.playerCar.GetComponent<CarCharacteristics> ().selfGuidedRocket.GetComponent<SelfGuidedWeapon> ().ResetAIM();
				Main3D.Instance.playerCar.GetComponent<CarCharacteristics> ().selfGuidedRocket.GetComponent<SelfGuidedWeapon> ().timer = 0;
			}
		}
	}
}
