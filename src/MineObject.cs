/*
 * A collider with FindParent whose parent is not the mine's own car makes that parent take the
 * car's activeDamage, then the mine destroys itself; the owner's car passes through.
 */
using UnityEngine;

public class MineObject : MonoBehaviour {
    public GameObject car;

    private void OnTriggerEnter(Collider col) {
        if (col.GetComponent<FindParent>() != null && col.GetComponent<FindParent>()._parent != car) {
            col.GetComponent<FindParent>()._parent.GetComponent<Health>().TakeDamage(car.GetComponent<CarCharacteristics>().activeDamage, car);
            Destroy(gameObject);
        }
    }
}
