/*
 * Puts an RCC AI car into chase mode and picks its chase target at random from the player car,
 * other track cars and start positions. A periodic check picks again when the car is near its
 * target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_myController : MonoBehaviour {


	Transform target;
	Transform oldTarget;
	RCC_AICarController aiCarController;

	void Start () {
		aiCarController = GetComponent<RCC_AICarController>();

		aiCarController._AIType = RCC_AICarController.AIType.ChasePlayer;

		FindTarget();

		StartCoroutine(IE_FindTarget());
	}

	/// <summary>
	/// Checks once a second and then starts a fresh coroutine for the next check. The distance is
	/// measured in this car's local space, so the transform's scale affects the 10-unit test.
	/// </summary>
	IEnumerator IE_FindTarget () {
		yield return new WaitForSeconds(1f);

		if(target != null){
			if(transform.InverseTransformPoint(target.transform.position).magnitude < 10f){
				FindTarget();
			}
		}
		StartCoroutine(IE_FindTarget());
	}

	public void FindTarget(){
		// Half the time a car is chased: a random track car, the player, or the player when the
		// chosen slot is null.
		if (Random.Range(0, 100) < 50) {
			if (Random.Range (0, 100) < 50) {
				int randomCar = Random.Range (0, Main3D.Instance.carsOnTrack.Count);
				if (Main3D.Instance.carsOnTrack [randomCar] != null) {
					aiCarController.targetChase = Main3D.Instance.carsOnTrack [randomCar].transform;
				} else {
					aiCarController.targetChase = Main3D.Instance.playerCar.transform;
				}
			} else {
				aiCarController.targetChase = Main3D.Instance.playerCar.transform;
			}
			if (aiCarController.targetChase == gameObject.transform || target == oldTarget) {
				FindTarget ();
				return;
			}
			target = oldTarget;
			target = null;
		} else {
			if (Random.Range (0, 100) < 50) {
				target = Main3D.Instance.startPos [Random.Range (0, Main3D.Instance.startPos.Length)].transform;
			} else {
				target = Main3D.Instance.playerCar.transform;
			}
			// A pick equal to the previous one is dropped, and FindTarget rolls again from the
			// first branch.
			if (target == oldTarget) {
				FindTarget ();
				return;
			}
			oldTarget = target;
			aiCarController.targetChase = target;
		}
	}
}
