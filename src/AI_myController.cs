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
		int rand = Random.Range(0, 100);
		if (rand < 50) {
			int random = Random.Range (0, 100);
			if (random < 50) {
				int rand_2 = Random.Range (0, Main3D.Instance.carsOnTrack.Count);
				if (Main3D.Instance.carsOnTrack [rand_2] != null) {
					aiCarController.targetChase = Main3D.Instance.carsOnTrack [rand_2].transform;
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
			int rand_3 = Random.Range (0, 100);
			if (rand_3 < 50) {
				target = Main3D.Instance.startPos [Random.Range (0, Main3D.Instance.startPos.Length)].transform;
			} else {
				target = Main3D.Instance.playerCar.transform;
			}
			if (target == oldTarget) {
				FindTarget ();
				return;
			}
			oldTarget = target;
			aiCarController.targetChase = target;
		}
	}
}
