using UnityEngine;

public class MinimapCamera : MonoBehaviour {
	void Update () {
		// Fixed height of 40 above the player's car. Only x and z follow the car.
		transform.position = new Vector3(Main3D.Instance.playerCar.transform.position.x, 40, Main3D.Instance.playerCar.transform.position.z); //камера следит за машиной игрока
		// A pitch of 90 looks straight down, and the yaw copies the car's, so the map turns with
		// the car's heading.
		transform.rotation = Quaternion.Euler(90, Main3D.Instance.playerCar.transform.rotation.eulerAngles.y, 0); //поворачивает вместе с машиной игрока
	}
}
