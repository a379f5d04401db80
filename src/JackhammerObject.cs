/*
 * Hammer head that, while touching a collider tagged enemie, damages that part's parent car and
 * shows sparks. The damage is credited to the player's car. A 0.3 second lockout, started from
 * Update while the button is held, limits how often hits land.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JackhammerObject : MonoBehaviour
{
    public ParticleSystem sparks;

    private bool isDamage;
    private GameObject currentTarget;

    private float damage = 50;
    private float timeReload = 0.3f;

    public AudioSource soundEffect;
    [HideInInspector]
    public GameObject _parent;

    private void OnEnable()
    {
        // _parent must be set before this object is enabled. The damage is read only here, so
        // later changes to activeDamage apply from the next enable.
        damage = _parent.GetComponent<CarCharacteristics>().activeDamage;
        DisableGunEffect();
        isDamage = false;
    }

    private void OnTriggerEnter(Collider collision)
    {
    }

    private void Update()
    {

        if (!ShotBTN.isPress)
        {
            DisableGunEffect();
        }
        else
        {
            if (!isDamage)
            {
                isDamage = true;
                StartCoroutine(reload());

            }
        }
    }
    private void OnTriggerStay(Collider collision)
    {
        if (collision.transform.tag == "enemie")
        {
            currentTarget = collision.gameObject;
            // Damage lands only while isDamage is false. Update sets it again as soon as the
            // lockout ends if the button is still held.
            if (collision.transform.GetComponent<FindParent>() != null && !isDamage)
            {
                collision.transform.GetComponent<FindParent>()._parent.GetComponent<Health>().TakeDamage(damage, Main3D.Instance.playerCar);
                EnableGunEffect();
            }
        }
    }
    private void OnTriggerExit(Collider collision)
    {
        DisableGunEffect();
    }


    void EnableGunEffect()
    {
        var emission = sparks.emission;
        emission.enabled = true;
    }

    public void DisableGunEffect()
    {
        var emission = sparks.emission;
        emission.enabled = false;
    }

    IEnumerator reload()
    {
        soundEffect.Play();
        yield return new WaitForSeconds(timeReload);
        isDamage = false;
    }
}
