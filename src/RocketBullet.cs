/*
 * Moves a rocket forward each physics step and destroys it after timeToLive seconds or on its
 * first trigger contact.
 */
using UnityEngine;

public class RocketBullet : BulletMain {
    public float timeToLive = 5f;

    private void OnEnable()
    {
        Destroy(gameObject, timeToLive);
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.GetComponent<FindParent>() != null)
        {
            // Contact with the firing car's own parts is skipped and the rocket survives it; any
            // other contact destroys it, dealing damage only when the collider has FindParent.
            if (collision.GetComponent<FindParent>()._parent == car)
            {
                return;
            }
            collision.GetComponent<FindParent>()._parent.GetComponent<Health>().TakeDamage(damageBullet, car);
        }
        Destroy(gameObject);
    }
}
