/*
 * Marks whether a health pickup spawn point is free; it starts free.
 */
using UnityEngine;

public class HealthPosition : MonoBehaviour {

   public bool isEmpty;
   void Awake() {
      isEmpty = true;
   }
}
