/*
 * Scene-wide holder for shared UI references and for the kill and death counters, reached through
 * Instance. Controls swaps in the active layout's labels and shot button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Dashboard : MonoBehaviour {
   public static Dashboard Instance;
   public Canvas mainCanvas;
   public Transform healthRoot;
   public Text activeTimerLabel;
   public GameObject mainCam3D;
   public GameObject mainCam2D;
   public int countEnemiesKill;
   public int countEnemiesKillInCurrentLevel;
   public int deathPlayerCount;
   public Text activekillEnemiesLabel;
   public GameObject playerHealthSlider;
   public Button activeShotButton;
   void Awake() {
      if (Instance == null) {
         Instance = this;
      }
      deathPlayerCount = 0;
      countEnemiesKill = 0;
      // Finds the camera by its hierarchy path, which replaces any value set in the inspector.
      mainCam3D = GameObject.Find("RCCCamera/Pivot/Camera");
   }

   public void RestartCar() {
      Main3D.Instance.playerCar.GetComponent<RCC_CarControllerV3>().RestartCar();
   }
}
