/*
 * Holds the UI references for one control layout, which Controls copies into Dashboard. It also
 * refreshes the kill label half a second after being enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TypeControls : MonoBehaviour {
   public typeControl currentTypeControl;
   public Text activeKillEnemiesLabel;
   public Text activeTimerLabel;
   public Button shotButton;

   void OnEnable() {
      StartCoroutine(Delay());
   }

   IEnumerator Delay() {
      yield return new WaitForSeconds(0.5f);
      activeKillEnemiesLabel.text = Dashboard.Instance.countEnemiesKill.ToString();
   }
}
