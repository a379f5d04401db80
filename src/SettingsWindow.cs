using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsWindow : PopupBase {
	public static SettingsWindow Instance;
	public Text resumeLabel, pauseLabel, changeControlLabel;
	private bool isPause; //пауза
	/// <summary>
	/// Start resets timeScale to 1 and isPause to false, so a reloaded race always begins unpaused.
	/// </summary>
	public override void Start() {
		base.Start();
		if (Instance == null)
			Instance = this;
		resumeLabel.font = FontSelector.GetFont();
		pauseLabel.font = FontSelector.GetFont();
		changeControlLabel.font = FontSelector.GetFont();
		resumeLabel.text = Words.GetWords("resume");
		pauseLabel.text = Words.GetWords("pause");
		changeControlLabel.text = Words.GetWords("changeControl");
		//состояния и тексты с установленным языком и шрифтом
		Time.timeScale = 1;
		isPause = false;
	}
	/// <summary>
	/// Open and Close each flip the pause state. They must be called in pairs, or pause and popup
	/// get out of step.
	/// </summary>
	public void OpenSettings () {//открывается окно настроек
		ChangePauseInGame ();
		OpenPopup(); //поп-ап открылся(игра поставлена на паузу)
	}
	public void CloseSettings () { //закрывается окно настроек
		ChangePauseInGame();//игра снята с паузы
		ClosePopup();
	}
	public void ToMenu() {
		Time.timeScale = 1f;
		if(AudioController.Instance != null)
			AudioController.Instance.StopMenuMusic("toMenu"); //включим музыку в главном меню
		LoadingScene.sceneName = "MainMenu";
		SceneManager.LoadScene("LoadingScene");
	}
	public void Restart() { //перезагрузка уровня
		if(AudioController.Instance != null)
			AudioController.Instance.StopMenuMusic("toGame");//перезагрузка уровня, остановка нейтральной музыки меню
		// Reloads the current race through the loading scene. LoadingScene.Start sets timeScale
		// back to 1, even after a restart from pause.
		LoadingScene.sceneName = SceneManager.GetActiveScene().name; // загрузка сцены гонки(она называется так же как нынешняя сцена)
		SceneManager.LoadScene("LoadingScene");
	}//перезагрузка сцены так как нужно создать новую машину и точку старта
	/// <summary>
	/// The race Timer is stopped and started together with timeScale, so paused time is not
	/// counted.
	/// </summary>
	private void ChangePauseInGame () { //состояние паузы
		if (isPause) {
			isPause = false;
			Timer.Instance.StartTimer(); //запуск таймера
			Time.timeScale = 1; //пауза отключена
		} else {
			Timer.Instance.StopTimer(); //пауза
			isPause = true;
			Time.timeScale = 0; //включить паузу
		}
	}
}
