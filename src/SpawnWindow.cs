/*
 * Popup that pauses play. OpenWindow fills in the kill and death counts, hides the player's car
 * and stops the timer, and CloseWindow brings the car back, restarts its engine and restarts the
 * timer. Start gives each label the selected font and its localized text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnWindow : PopupBase {
   public static SpawnWindow Instance;

   public Text spawnLabel;
   public Text killInfoLabel;
   public Text deathInfoLabel;
   public Text killCountLabel;
   public Text deathcountLabel;
   public Text infoLabel;

   public override void Start() {
      base.Start();
      if (Instance == null) {
         Instance = this;
      }
      spawnLabel.font = FontSelector.GetFont();
      killInfoLabel.font = FontSelector.GetFont();
      deathInfoLabel.font = FontSelector.GetFont();
      killCountLabel.font = FontSelector.GetFont();
      deathcountLabel.font = FontSelector.GetFont();
      infoLabel.font = FontSelector.GetFont();

      spawnLabel.text = Words.GetWords("spawn");
      killInfoLabel.text = Words.GetWords("killInfo");
      deathInfoLabel.text = Words.GetWords("deathInfo");
      infoLabel.text = Words.GetWords("info");
   }

   public void OpenWindow() {
      // Nothing happens while the player's car is destroyed.
      if (!Main3D.Instance.playerCar.GetComponent<Health>().isDestroy) {
         killCountLabel.text = Dashboard.Instance.countEnemiesKill.ToString();
         deathcountLabel.text = Dashboard.Instance.deathPlayerCount.ToString();
         OpenPopup();
         // Deactivating the car takes it out of play until CloseWindow activates it again.
         Main3D.Instance.playerCar.SetActive(false);
         Timer.Instance.StopTimer();
      }
      
   }

   public void CloseWindow() {
      Main3D.Instance.playerCar.SetActive(true);
      Main3D.Instance.playerCar.GetComponent<RCC_CarControllerV3>().StartEngine();
      Timer.Instance.StartTimer();
      ClosePopup();
   }
}
