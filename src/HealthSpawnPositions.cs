/*
 * Every 10 seconds, tries to place a health pickup on a random free HealthPosition. A placed
 * pickup marks its slot as taken and is linked to that slot, so it can free the slot when it is
 * collected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HealthSpawnPositions : MonoBehaviour {

   public GameObject healthPrefab;
   int countEmptyPlaces;
   public List<HealthPosition> healthPositionsList;
   float timeSpawnHealth = 10.0f;
   void Start() {
      StartCoroutine(DelayToCreateHealth());
   }

   void CreateHealth() {
      countEmptyPlaces = 0;
      for (int i = 0;i < healthPositionsList.Count;i++) {
         if (healthPositionsList[i].isEmpty) {
            countEmptyPlaces = countEmptyPlaces + 1;
         }
      }
      if (countEmptyPlaces > 0) {
         // If the chosen slot is taken, CreateHealth calls itself to pick again. This ends because
         // at least one slot is known to be free, and every path ends by starting exactly one new
         // delay.
         int randomPosition = Random.Range(0, healthPositionsList.Count);
         if (healthPositionsList[randomPosition].isEmpty) {
            GameObject health = Instantiate(healthPrefab, healthPositionsList[randomPosition].transform.position, Quaternion.identity);
            health.transform.position = healthPositionsList[randomPosition].transform.position;
            health.transform.localScale = Vector3.one;
            healthPositionsList[randomPosition].isEmpty = false;
            health.transform.GetChild(0).GetComponent<HealthRecovery>()._position = healthPositionsList[randomPosition];
            StartCoroutine(DelayToCreateHealth());
         } else {
            CreateHealth();
         }
      } else {
         StartCoroutine(DelayToCreateHealth());
      }
   }

   IEnumerator DelayToCreateHealth() {
      yield return new WaitForSeconds(timeSpawnHealth);
      CreateHealth();
   }
}
