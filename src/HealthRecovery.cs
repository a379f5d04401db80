/*
 * Spinning health pickup that turns 3 degrees per frame. When a collider with FindParent enters
 * it, the pickup restores that parent's health, frees its spawn point and destroys itself.
 */
using UnityEngine;

public class HealthRecovery : MonoBehaviour {

   public GameObject root;
   public HealthPosition _position;
   private float yRotation;

   void Start() {
      yRotation = root.transform.localEulerAngles.y;
   }

   void Update() {
      root.transform.localRotation = Quaternion.Euler(0, yRotation, 0);
      yRotation = yRotation - 3;
   }

   void OnTriggerEnter(Collider col) {
      if (col.GetComponent<FindParent>() != null) {
         print(col.transform.name);
         col.GetComponent<FindParent>()._parent.GetComponent<Health>().ReturnMaxHealth();
         _position.isEmpty = true;
         // The parent is the prefab instance created by HealthSpawnPositions, whose first child
         // holds this component.
         Destroy(gameObject.transform.parent.gameObject);
      }
   }
}
