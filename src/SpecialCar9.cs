/*
 * Gun variant that runs a continuous flame while the shot button is held. It turns on emission for
 * four particle systems, enables the FireCollider and loops a sound. When the button is released,
 * the effects and collider are turned off and the sound stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialCar9 : Gun {

   public ParticleSystem fire, fire1, fire2, fire3;
   public GameObject fireCollider;
   public float fireDamage = 0.5f;
   public AudioSource firegunSource;
   public List<AudioClip> firegunClips;

   public override void ShotGun() {
      base.ShotGun();
   }
   public override void Start() {
      base.Start();
      // Gives the fire collider its owning car, taken from the base Gun's _parent.
      fireCollider.GetComponent<FireCollider>().car = _parent.gameObject;
   }

   private void EnableGunEffect() {
      {
         var em = fire.emission;
         em.enabled = true;
      }
      {
         var em = fire1.emission;
         em.enabled = true;
      }
      {
         var em = fire2.emission;
         em.enabled = true;
      }
      {
         var em = fire3.emission;
         em.enabled = true;
      }
   }

   private void DisableGunEffect() {
      {
         var em = fire.emission;
         em.enabled = false;
      }
      {
         var em = fire1.emission;
         em.enabled = false;
      }
      {
         var em = fire2.emission;
         em.enabled = false;
      }
      {
         var em = fire3.emission;
         em.enabled = false;
      }
   }

   public override void LateUpdate() {
      base.LateUpdate();

      if (ShotBTN.isPress) {
         EnableGunEffect();
         fireCollider.GetComponent<FireCollider>().EnableCollider();
         if(!firegunSource.isPlaying){
            // Uses clip index 5, so firegunClips needs at least six entries. A new play starts
            // only after the previous one has finished.
            firegunSource.clip = firegunClips[5];
            firegunSource.Play();
         }
      } else {
         DisableGunEffect();
         fireCollider.GetComponent<FireCollider>().DisableCollider();
         firegunSource.Stop();
      }
   }
}
