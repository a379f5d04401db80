/*
 * Projectile that moves forward at speed on every physics step. It switches itself off after
 * timeToLiveBullet seconds, or on its first hit outside layer 10. A trigger hit on a collider
 * tagged enemie or Player damages the struck car unless it belongs to the shooter stored in car.
 * Solid collisions only produce impact effects. isReady is true from enable until TurnOff or
 * disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bullet : BulletMain
{
    private Vector3 flightDirection;

    public float timeToLiveBullet;
    
    public float range = 250;
    public float force = 200;

    public GameObject spark;
    public GameObject sparkInpactSand;
    public GameObject sparkInpactStone;

    public List<AudioClip> metallSoundsSparks;
    public List<AudioClip> sandSoundsSparks;
    public List<AudioClip> stoneSoundsSparks;

    public LayerMask layerMask;

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so a speed of 100 moves the
        // bullet 2 units per step at 0.02 seconds.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }

  
    private void OnEnable()
    {
        // The lifetime coroutine belongs to this object, so deactivation in TurnOff stops it and
        // every enable starts a fresh one.
        StartCoroutine(DisableBullet());
        NoActiveBullet();
    }

    private void OnDisable()
    {
        ActiveBullet();
    }

    private void OnTriggerEnter(Collider collision)
    {
        if(collision.gameObject.layer != 10)
        {
            if (collision.gameObject.tag == "enemie" || collision.gameObject.tag == "Player")
            {
                // A part without CarCharacteristics is resolved to its car through FindParent and
                // also gets a unit push along the bullet's direction at the hit point. A collider
                // that is the car itself is damaged directly.
                if (collision.gameObject.GetComponent<CarCharacteristics>() == null && collision.gameObject != car)
                {
                    if(collision.GetComponent<FindParent>() != null && collision.GetComponent<FindParent>()._parent != car)
                    {
                        collision.GetComponent<FindParent>()._parent.GetComponent<Health>().TakeDamage(damageBullet, car);
                        collision.GetComponent<FindParent>()._parent.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward, transform.position);
                    }
                }
                else if (collision.gameObject != car)
                {
                    collision.gameObject.GetComponent<Health>().TakeDamage(damageBullet, car);
                }
                // The metal spark plays even when the struck collider belongs to the shooter.
                CreateSpark("enemie");
            }
            if (collision.gameObject.tag == "sand")
            {
                CreateSpark("sand");
            }
            if (collision.gameObject.tag == "stone")
            {
                CreateSpark("stone");
            }
            if (collision.gameObject.tag == "metall")
            {
                CreateSpark("enemie");
            }
            // Any trigger not on layer 10 ends the bullet, whether tagged or not.
            TurnOff();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // This path makes effects only, deals no damage and has no metall case.
        if (collision.gameObject.layer != 10)
        {
            if (collision.gameObject.tag == "enemie" || collision.gameObject.tag == "Player")
            {
                CreateSpark("enemie");
            }
            if (collision.gameObject.tag == "sand")
            {
                CreateSpark("sand");
            }
            if (collision.gameObject.tag == "stone")
            {
                CreateSpark("stone");
            }
           
            TurnOff();
        }
    }

    void ActiveBullet()
    {
        isReady = false;
    }
    void NoActiveBullet()
    {
        isReady = true;
    }

    void TurnOff()
    {
        car = null;
        ActiveBullet();
        gameObject.SetActive(false);
    }

    IEnumerator DisableBullet()
    {
        yield return new WaitForSeconds(timeToLiveBullet);
        TurnOff();
    }

    void CreateSpark(string _tag)
    {
        switch (_tag)
        {
            case "enemie":
                GameObject spark1 = Instantiate(spark, transform.position, transform.rotation);
                // Random.Range with integer bounds excludes the upper bound, so any index from 0
                // to Count - 1 may be chosen. This list must be non-empty, and the spark prefab
                // must carry an AudioSource.
                spark1.GetComponent<AudioSource>().clip = metallSoundsSparks[Random.Range(0, metallSoundsSparks.Count)];
                spark1.GetComponent<AudioSource>().Play();
                break;
            case "sand":
                GameObject spark2 = Instantiate(sparkInpactSand, transform.position, transform.rotation);
                if(spark2.GetComponent<AudioSource>() != null)
                {
                    spark2.GetComponent<AudioSource>().clip = sandSoundsSparks[Random.Range(0, sandSoundsSparks.Count)];
                    spark2.GetComponent<AudioSource>().Play();
                }
                break;
            case "stone":
                GameObject spark3 = Instantiate(sparkInpactStone, transform.position, transform.rotation);
                // The stone effect gets a fixed rotation, a 180 degree turn from world forward to
                // back, in place of the bullet's orientation.
                spark3.transform.rotation = Quaternion.FromToRotation(Vector3.forward, Vector3.back) ;
                if(spark3.GetComponent<AudioSource>() != null)
                {
                    spark3.GetComponent<AudioSource>().clip = stoneSoundsSparks[Random.Range(0, stoneSoundsSparks.Count)];
                    spark3.GetComponent<AudioSource>().Play();
                }
                break;
            // Callers here pass only the three tags above.
            default:
                Instantiate(spark, transform.position, transform.rotation);
                break;
        }
    }
}
