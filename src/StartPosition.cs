using UnityEngine;

public class StartPosition : MonoBehaviour {
	public GameObject direction;
	/// <summary>
	/// Main3D sets this to false once a car is placed here.
	/// </summary>
	public bool emptyPlace = true;
	private void Awake() {
		// The first child marks the direction a car faces after spawning. GetChild(0) throws if
		// there is no child.
		direction = transform.GetChild (0).gameObject;//находим ссылку на ребенка для расположения машины после ее создания
	}
}
