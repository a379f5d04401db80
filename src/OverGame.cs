using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// End-of-race popup. It works out and pays the money, unlocks the next level when enough kills
/// were reached, and fades its sections in.
/// </summary>
public class OverGame : PopupBase {
	public static bool isOverGame;
	public static OverGame Instance;
	public Text killsLabel, timeLabel, moneyLabel;
	public Text titleLabel, killInfoLabel, bonusLabel, bonusInfoLabel, totalInfoLabel, upgradeCarText, deathInfoLabel;
	public CanvasGroup window, kills, time, money, bonus, btnsWidget;
	private int moneyBonus; //доп деньги за побитие всех противников

	public override void Start() {
		base.Start();
		// The buttons stay hidden until the last tween in DelayShowWindow fades them in.
		btnsWidget.alpha = 0; //скрыть виджет кнопок
		isOverGame = false;
		if (Instance == null)
			Instance = this; //установка синглтона для меню конца заезда
	}
	public void OpenOverGameWindow () {
		fadeManager.interactable = true; //возможность работать всем кнопкам меню конца заезда
		fadeManager.blocksRaycasts = true;
		if (GoogleMobileAdsDemoScript.Instance != null) //показать Full ads
			GoogleMobileAdsDemoScript.Instance.ShowInterstitial ();

		//подсчет бонусных денег если ИИ уничтожены полностью -------------------------
		if (Dashboard.Instance.countEnemiesKillInCurrentLevel >= LevelDataManager.Instance.levelList[Prefs.GetIntPrefs(Prefs.activeLevel)].mustKillingEnemies) { //если прошел чтобы убить всех ии
			if (Prefs.GetIntPrefs(Prefs.bonusDisable + Prefs.GetIntPrefs(Prefs.activeLevel).ToString()) != 1) { //если бонус не отключен (1)
				// The flag is stored before the bonus is set, so replaying this level afterwards
				// pays a bonus of 0.
				Prefs.SetIntPrefs (Prefs.bonusDisable + Prefs.GetIntPrefs (Prefs.activeLevel).ToString (), 1); //запрет повторной выдачи бонуса за уровень
				moneyBonus = LevelDataManager.Instance.levelList[Prefs.GetIntPrefs(Prefs.activeLevel)].goldForMustKillingEnemies; //на уровне добавить бонусные деньги
			} else {
				moneyBonus = 0;
			}
		} else {
			moneyBonus = 0;
		}
		//------------------------------------------------------------------------
		StartCoroutine(DelayShowWindow());//открыть меню конца заезда
		//шрифт на текст в заезде-------------------------------------------------
		killsLabel.font = FontSelector.GetFont();
		timeLabel.font = FontSelector.GetFont();
		moneyLabel.font = FontSelector.GetFont();
		titleLabel.font = FontSelector.GetFont();
		killInfoLabel.font = FontSelector.GetFont();
		deathInfoLabel.font = FontSelector.GetFont();
		bonusLabel.font = FontSelector.GetFont();
		bonusInfoLabel.font = FontSelector.GetFont();
		totalInfoLabel.font = FontSelector.GetFont();
		upgradeCarText.font = FontSelector.GetFont();
		//------------------------------------------------------------------------
		//текст на словосочетание - меню конца заезда------------------------------
		upgradeCarText.text = Words.GetWords("updateCar");
		killInfoLabel.text = Words.GetWords("killInfo");
		deathInfoLabel.text = Words.GetWords("deathInfo");
		bonusInfoLabel.text = Words.GetWords("bonus");
		totalInfoLabel.text = Words.GetWords("all");
		//------------------------------------------------
		bonusLabel.text = moneyBonus.ToString(); //заносим величину бонусных денег в текст меню конца заезда

		// The label shows countEnemiesKill, while the unlock check below uses
		// countEnemiesKillInCurrentLevel.
		killsLabel.text = Dashboard.Instance.countEnemiesKill.ToString() + "/" + LevelDataManager.Instance.levelList[Prefs.GetIntPrefs(Prefs.activeLevel)].killEnemiesToOpenLevel.ToString(); 
		timeLabel.text = Dashboard.Instance.deathPlayerCount.ToString();
		print("money before: " + Characteristics.GetMoney());
		print(Dashboard.Instance.countEnemiesKill * Characteristics.moneyForKills + " + " + Characteristics.moneyForEndRace + " + " + moneyBonus);
		// CalculateFinalMoney runs twice. Both calls give the same value because none of its
		// inputs change in between. Example: 3 kills × moneyForKills 10 + moneyForEndRace 100 +
		// bonus 0 = 130.
		moneyLabel.text = CalculateFinalMoney().ToString();//высчитать и отобразить величину денег за заезд в текст меню конца заезда
		Characteristics.AddMoney(CalculateFinalMoney());//начислить деньги игроку
		print("money after: " + Characteristics.GetMoney());
		//если число убитых ии больше числа необходимого для окончания уровня
		if (Dashboard.Instance.countEnemiesKillInCurrentLevel >= LevelDataManager.Instance.levelList[Prefs.GetIntPrefs(Prefs.activeLevel)].killEnemiesToOpenLevel) {
			Prefs.SetIntPrefs(Prefs.newActiveLevel, Prefs.GetIntPrefs(Prefs.activeLevel) + 1); //отмечаем что есть новый уровень для игры
			LevelDataManager.Instance.UnlockLevel(Prefs.GetIntPrefs(Prefs.activeLevel) + 1); //открыевается следующий уровень
			LevelDataManager.Instance.PassedLevel(Prefs.GetIntPrefs(Prefs.activeLevel)); //помечается как пройденный
			titleLabel.text = Words.GetWords("levelComplete"); //написать текст - уровень пройден
			titleLabel.color = new Color(0.1f, 0.75f, 0.1f, 1); //зеленый цвет слова
		} else {// если нужное число убитых не достигнуто
			titleLabel.text = Words.GetWords("gameover"); //текст - окончание гонки
			titleLabel.color = new Color(0.8f, 0.2f, 0.1f, 1);//оранжевый цвет слова
		}
	}

	public void ResartLevel () {
		SettingsWindow.Instance.Restart(); //повторить уровень(перезагрузить сцену)
	}

	public void ToMenu() {
		Time.timeScale = 1f;
		if(AudioController.Instance != null)
			AudioController.Instance.StopMenuMusic("toMenu"); //включим музыку в главном меню
		LoadingScene.sceneName = "MainMenu"; //главное меню
		SceneManager.LoadScene("LoadingScene"); //открыть сцену
	}

	private int CalculateFinalMoney() {//расчет всех денег для игрока
		int finalMoney = Dashboard.Instance.countEnemiesKill * Characteristics.moneyForKills + Characteristics.moneyForEndRace + moneyBonus;
		return finalMoney;
	}
	/// <summary>
	/// Timeline after the 0.3 s wait: backdrop 0–0.3 s, window 0.3–0.6 s, kills 0.8–1.0 s, deaths
	/// 1.1–1.3 s, bonus 1.4–1.6 s, money 1.6–1.8 s, buttons 2.0–2.4 s. WaitForSeconds uses scaled
	/// time, so it only finishes while Time.timeScale &gt; 0.
	/// </summary>
	private IEnumerator DelayShowWindow() { //анимация появления окна конца заезда
		yield return new WaitForSeconds(0.3f);

		LeanTween.value(gameObject, AlphaCallback, 0f, 1f, 0.3f)
			.setEase(LeanTweenType.easeInOutSine);
		LeanTween.value(gameObject, AlphaWindowCallback, 0f, 1f, 0.3f)
			.setEase(LeanTweenType.easeInOutSine)
			.setDelay (0.3f);
		LeanTween.value(gameObject, KillsAlphaCallback, 0f, 1f, 0.2f)
			.setEase(LeanTweenType.easeInOutSine)
			.setDelay(0.8f);
		LeanTween.value(gameObject, TimeAlphaCallback, 0f, 1f, 0.2f)
			.setEase(LeanTweenType.easeInOutSine)
			.setDelay(1.1f);
		LeanTween.value(gameObject, BonusAlphaCallback, 0f, 1f, 0.2f)
			.setEase(LeanTweenType.easeInOutSine)
			.setDelay(1.4f);
		LeanTween.value(gameObject, MoneyAlphaCallback, 0f, 1f, 0.2f)
			.setEase(LeanTweenType.easeInOutSine)
			.setDelay(1.6f);
		LeanTween.value(gameObject, BtnsAlphaCallback, 0f, 1f, 0.4f)
			.setEase(LeanTweenType.easeInOutSine)
			.setDelay(2f);
	}
	private void AlphaCallback(float _val) {//прозрачность фона затемнения меню
		fadeManager.alpha = _val;
	}
	private void AlphaWindowCallback(float _val) { //прозрачность меню конца заезда
		window.alpha = _val;
	}
	private void KillsAlphaCallback(float _val) { //прозрачность текста фрагов на меню конца заезда
		kills.alpha = _val;
	}
	private void TimeAlphaCallback(float _val) { //прозрачность текста смертей на меню конца заезда
		time.alpha = _val;
	}
	private void MoneyAlphaCallback(float _val) {//прозрачность текста денег на меню конца заезда
		money.alpha = _val;
	}
	private void BonusAlphaCallback(float _val) {//прозрачность текста бонусных денег на меню конца заезда
		bonus.alpha = _val;
	}
	private void BtnsAlphaCallback(float _val) {//прозрачность кнопок меню конца заезда
		btnsWidget.alpha = _val;
	}
}
