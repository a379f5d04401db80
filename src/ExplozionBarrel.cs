/*
 * Barrel that explodes when hit by an object tagged Player or enemie. It spawns the explosion
 * effect, pushes rigidbodies within a radius of 25, damages parents found through FindParent, and
 * then destroys itself.
 */
using UnityEngine;

public class ExplozionBarrel : MonoBehaviour {

   public GameObject explosion;
   float radius = 25.0f;
   float power = 130000.0f;

   void OnCollisionEnter(Collision _col) {
      if (_col.transform.tag == "Player" || _col.transform.tag == "enemie") {
         GameObject explosionSpawn = Instantiate(explosion);
         explosionSpawn.transform.position = transform.position;

         Vector3 explosionPos = transform.position;
         Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
         foreach (Collider hit in colliders) {
            Rigidbody rb = hit.GetComponent<Rigidbody>();
            if (hit.GetComponent<FindParent>() != null) {
               hit.GetComponent<FindParent>()._parent.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 3.0f);
               // Damage is an integer from 50 to 99, because Random.Range with ints excludes its
               // maximum.
               hit.GetComponent<FindParent>()._parent.GetComponent<Health>().TakeDamage(Random.Range(50, 100));
            }
            if (rb != null) {
               rb.AddExplosionForce(power, explosionPos, radius, 3.0f);
            }
         }
         Destroy(this.gameObject);
      }
   }
}
