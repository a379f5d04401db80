/*
 * Shows one on-screen control layout from controlsList at a time, saves the chosen index in prefs,
 * and sets the static flags isJoistick, autoshot and autogas that other code reads. After each
 * switch it points Dashboard.Instance at the active layout's kill label, timer label and shot
 * button, taken from that layout's TypeControls component, so Dashboard must already exist.
 * ChangeControlOnPauseId selects a layout by index and highlights the matching ControlTypeBTN,
 * while ChangeControl steps to the next layout and takes its flags from the layout's own
 * typeControl value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Controls : MonoBehaviour {

   public List<GameObject> controlsList;
   private int currentControl;
   /// <summary>
   /// Static, so the flags are shared by every Controls instance and can be read without a
   /// reference.
   /// </summary>
   public static bool isJoistick, autoshot, autogas;
   public List<GameObject> changeBtns;
   void Start() {
      currentControl = 0;
      // Restores the saved layout, and the saved int is used directly as a controlsList index.
      ChangeControlOnPauseId(Prefs.GetIntPrefs(Prefs.activeControl));
   }

   /// <summary>
   /// The id serves as both the controlsList index and the ControlTypeBTN._id of the button to
   /// highlight, so the two must agree.
   /// </summary>
   public void ChangeControlOnPauseId(int _typeControlObject) {
      for (int i = 0;i < controlsList.Count;i++) {
         controlsList[i].SetActive(false);
      }
      // Every button is reset to normal scale first, so only the matching one stays enlarged at
      // 1.1.
      for (int i = 0;i < changeBtns.Count;i++) {
         changeBtns[i].transform.localScale = Vector2.one;
      }
      for (int i = 0;i < changeBtns.Count;i++) {
         if (changeBtns[i].GetComponent<ControlTypeBTN>()._id == _typeControlObject) {
            changeBtns[i].transform.localScale = new Vector2(1.1f, 1.1f);
         }
      }
      // Only ids 0 and 1 set the flags here; any other id leaves them as they were.
      switch (_typeControlObject) {
         case 0:
            isJoistick = true;
            autoshot = false;
            autogas = false;
            break;
         case 1:
            isJoistick = false;
            autoshot = false;
            autogas = false;
            break;
      }
      Prefs.SetIntPrefs(Prefs.activeControl, _typeControlObject);
      currentControl = _typeControlObject;
      controlsList[_typeControlObject].SetActive(true);
      Dashboard.Instance.activekillEnemiesLabel = controlsList[_typeControlObject].GetComponent<TypeControls>().activeKillEnemiesLabel;
      Dashboard.Instance.activeTimerLabel = controlsList[_typeControlObject].GetComponent<TypeControls>().activeTimerLabel;
      Dashboard.Instance.activeShotButton = controlsList[_typeControlObject].GetComponent<TypeControls>().shotButton;
   }

   public void ChangeControl() {
      for (int i = 0;i < controlsList.Count;i++) {
         controlsList[i].SetActive(false);
      }
      currentControl = currentControl + 1;
      // Wraps around: with three layouts and currentControl at 2, the next value 3 is above 2 and
      // becomes 0.
      if (currentControl > controlsList.Count - 1) {
         currentControl = 0;
      }
      print(controlsList[currentControl].GetComponent<TypeControls>().currentTypeControl);
      controlsList[currentControl].SetActive(true);
      Dashboard.Instance.activekillEnemiesLabel = controlsList[currentControl].GetComponent<TypeControls>().activeKillEnemiesLabel;
      Dashboard.Instance.activeTimerLabel = controlsList[currentControl].GetComponent<TypeControls>().activeTimerLabel;
      Dashboard.Instance.activeShotButton = controlsList[currentControl].GetComponent<TypeControls>().shotButton;
      // The flags follow the layout's typeControl and not its index, so the order of controlsList
      // does not change them.
      switch (controlsList[currentControl].GetComponent<TypeControls>().currentTypeControl) {
         case typeControl.joisticLeft:
            isJoistick = true;
            autoshot = false;
            autogas = false;
            break;
         case typeControl.joisticRight:
            isJoistick = true;
            autoshot = false;
            autogas = false;
            break;
         case typeControl.buttonsAutoShot:
            isJoistick = false;
            autoshot = true;
            autogas = false;
            break;
         case typeControl.buttonsSimple:
            isJoistick = false;
            autoshot = false;
            autogas = false;
            break;
         case typeControl.buttonAutogas:
            isJoistick = false;
            autoshot = false;
            autogas = true;
            break;
         case typeControl.joysticStatic:
            isJoistick = true;
            autoshot = false;
            autogas = false;
            break;
      }
   }
}
