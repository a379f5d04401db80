/*
 * Stores a single float damage value on a game object.
 */
using UnityEngine;

public class SpecialDamage : MonoBehaviour {

   public float specialDamage;
}
