/*
 * Flamethrower in which four particle systems, a looping sound and a FireCollider switch together.
 * The player's flame follows the shoot button and turns the damage collider on and off with it. A
 * bot's collider is enabled once in Start, and its flame follows the collider's canFire flag.
 * Damage therefore comes from the collider, not from bullets.
 */
using System.Collections.Generic;
using UnityEngine;

public class Firegun : Gun
{
    public ParticleSystem fire;
    public ParticleSystem fire1;
    public ParticleSystem fire2;
    public ParticleSystem fire3;
    public GameObject fireCollider;

    public AudioSource firegunSource;

    public List<AudioClip> firegunClips;

    public float fireDamage = 0.5f;

    public override void ShotGun()
    {
        base.ShotGun();
    }

    public override void Start()
    {
        base.Start();
        // The collider must know its owner before any contact, because FireCollider reads car on
        // every trigger step.
        fireCollider.GetComponent<FireCollider>().car = _parent.gameObject;
        if (_parent.isBot)
        {
            // Bots keep the damage collider on for good, so contact alone decides whether they
            // burn a target.
            fireCollider.GetComponent<FireCollider>().EnableCollider();
        }
    }
    void EnableGunEffect()
    {
        // Each emission module is a handle to its particle system, so setting enabled on the local
        // copy takes effect on the system.
        var emission = fire.emission;
        emission.enabled = true;
        var emission1 = fire1.emission;
        emission1.enabled = true;
        var emission2 = fire2.emission;
        emission2.enabled = true;
        var emission3 = fire3.emission;
        emission3.enabled = true;
    }

    void DisableGunEffect()
    {
        var emission = fire.emission;
        emission.enabled = false;
        var emission1 = fire1.emission;
        emission1.enabled = false;
        var emission2 = fire2.emission;
        emission2.enabled = false;
        var emission3 = fire3.emission;
        emission3.enabled = false;
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
        if (!_parent.isBot)
        {
            if (ShotBTN.isPress)
            {
                EnableGunEffect();
                fireCollider.GetComponent<FireCollider>().EnableCollider();
                if (!firegunSource.isPlaying)
                {
                    // The clip comes from index 5, so firegunClips needs at least six entries. It
                    // is restarted only when not already playing, so holding the button does not
                    // retrigger it every frame.
                    firegunSource.clip = firegunClips[5];
                    firegunSource.Play();
                }
            }
            else
            {
                DisableGunEffect();
                firegunSource.Stop();
                fireCollider.GetComponent<FireCollider>().DisableCollider();
            }
        }
        else
        {
            // canFire is written by FireCollider's trigger step, so the bot's flame lags contact
            // by at most a frame.
            if(fireCollider.GetComponent<FireCollider>().canFire)
            {
                EnableGunEffect();
                if (!firegunSource.isPlaying)
                {
                    firegunSource.clip = firegunClips[5];
                    firegunSource.Play();
                }
            }
            else
            {
                firegunSource.Stop();
                DisableGunEffect();
            }
        }
    }

}
