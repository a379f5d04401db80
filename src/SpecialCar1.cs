/*
 * Flamethrower-style weapon. While the shot button is held, each LateUpdate turns on four fire
 * emitters, enables the FireCollider and plays a fixed clip whenever it is not already playing. On
 * release all three are switched off. Start hands the parent car to the FireCollider's car field.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Специальный пистолет на первой машинке
/// </summary>
public class SpecialCar1 : Gun {
    public ParticleSystem fire;
    public ParticleSystem fire1;
    public ParticleSystem fire2;
    public ParticleSystem fire3;

    public GameObject fireCollider;

    public AudioSource firegunSource;
    public List<AudioClip> firegunClips;
    public float fireDamage = 0.5f;

    public override void ShotGun() {
        base.ShotGun();
    }

    public override void Start() {
        base.Start();
        fireCollider.GetComponent<FireCollider>().car = _parent.gameObject;
    }

    private void EnableGunEffect() {
        // ParticleSystem.emission returns a struct wrapper, yet setting enabled on that local copy
        // still changes the particle system.
        var emission = fire.emission;
        emission.enabled = true;

        var emission1 = fire1.emission;
        emission1.enabled = true;

        var emission2 = fire2.emission;
        emission2.enabled = true;

        var emission3 = fire3.emission;
        emission3.enabled = true;
    }

    private void DisableGunEffect() {
        var emission = fire.emission;
        emission.enabled = false;

        var emission1 = fire1.emission;
        emission1.enabled = false;

        var emission2 = fire2.emission;
        emission2.enabled = false;

        var emission3 = fire3.emission;
        emission3.enabled = false;
    }

    public override void LateUpdate() {
        base.LateUpdate();
        if (ShotBTN.isPress) {
            EnableGunEffect();
            fireCollider.GetComponent<FireCollider>().EnableCollider();
            if (!firegunSource.isPlaying) {
                // Always uses the clip at index 5, so firegunClips needs at least six entries; the
                // clip restarts only after the previous play has ended.
                firegunSource.clip = firegunClips[5];
                firegunSource.Play();
            }
        }
        else {
            DisableGunEffect();
            fireCollider.GetComponent<FireCollider>().DisableCollider();
            // Stop is called on every frame the button is up, so the next press starts the clip
            // from the beginning.
            firegunSource.Stop();
        }
    }
}
