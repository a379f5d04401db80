/*
 * Counts down the level's time limit, shows it as mm:ss on the dashboard, and opens the game-over
 * window once it reaches zero. A Stopwatch drives the countdown, so StopTimer pauses it and
 * StartTimer resumes it.
 */
using UnityEngine;
using System.Diagnostics;

public class Timer : MonoBehaviour {

   public static Timer Instance;
   public System.TimeSpan totalTime;
   System.Diagnostics.Stopwatch stopwatchP = new System.Diagnostics.Stopwatch();
   public float timerValue;
   private int oldTime;
   private int currentTime;
   void Start() {
      if (Instance == null) {
         Instance = this;
      }
      // The starting number of seconds comes from the active level's timeRaceSeconds.
      timerValue = LevelDataManager.Instance.levelList[Prefs.GetIntPrefs(Prefs.activeLevel)].timeRaceSeconds;
      StartTimer();
   }

   public void StartTimer() {
      stopwatchP.Start();
   }

   public void StopTimer() {
      stopwatchP.Stop();
   }

   public void ResetTimer() {
      stopwatchP.Reset();
   }

   void Update() {
      if (timerValue > 0) {
         System.TimeSpan totalTime = stopwatchP.Elapsed;
         oldTime = totalTime.Seconds;
         // One second is taken off each time the Seconds part of the elapsed time changes. For
         // example, a value of 125 shows as 02:05.
         if (oldTime != currentTime) {
            timerValue = timerValue - 1.0f;
         }
         currentTime = oldTime;
         Dashboard.Instance.activeTimerLabel.text = string.Format("{0}:{1}", ((int)timerValue / 60).ToString("00"), (timerValue % 60).ToString("00"));
      } else {
         // The static OverGame.isOverGame flag makes the window open only once.
         if (!OverGame.isOverGame) {
         OverGame.isOverGame = true;
         OverGame.Instance.OpenOverGameWindow();
         }
         
      }
   }
}
