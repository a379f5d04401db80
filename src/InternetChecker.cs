using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InternetChecker : MonoBehaviour {
	public static InternetChecker instance = null;

	public delegate void InternetReachability(bool internet);//для текущей гонки

	public static event InternetReachability intReach;

	public string Server = "https://status-check.example/admin/files/check_connection.html";
	//maxLoadTime - Максимальное время загрузки сервера (в секундах)
	[System.NonSerialized]
	public float maxLoadTime = 10;
	//updateStatusCooldown - Период между опросами сервера (в секундах)
	[Range(0, 10)]
	public float updateStatusCooldown = 5f;

	public static bool internetState;

	private bool isConnection;

	private void Awake() {
		instance = this;
		// Kept across scene loads so the check keeps running in menus and races.
		DontDestroyOnLoad(gameObject);
		StartCoroutine ("CheckConnectionToMasterServer");
	}
	/// <summary>
	/// Never ends. Each round waits up to maxLoadTime (10 s), raises intReach, then waits
	/// updateStatusCooldown (5 s).
	/// </summary>
	private IEnumerator CheckConnectionToMasterServer() {
		while(true) {
			//Засекаем время
			float timer = 0;
			bool failed = false;
			WWW www = new WWW(Server);

			//Ожидаем результата
			while(!www.isDone)
			{
				if(timer > maxLoadTime) //Если время вышло, дальше не ждем
				{
					failed = true;
					break;
				}
				// Time.deltaTime is scaled, so the timeout stops counting while the game is
				// paused.
				timer += Time.deltaTime;
				yield return null;
			}
			//Если время вышло
			if(failed) {
				// On timeout internetState keeps its previous value, and that value is raised
				// again.
				www.Dispose();
			}
			//Если ответ пустой
			else if(string.IsNullOrEmpty(www.text)) {
				internetState = false; //нет доступа к интернету
				www.Dispose();
			}
			else {
				internetState = true;
				www.Dispose();
			}
			if(internetState) {
				InternetAvailable(); //интернет есть
			}
			else {
				InternetIsNotAvailable(); //интерент отсутствует
			}
			//период перезапуска корутины
			float timeCooldown = 0f;
			while(timeCooldown < updateStatusCooldown) {
				// Unscaled time, so the cooldown keeps running during pause. intReach fires every
				// round, even when the state has not changed.
				timeCooldown += Time.unscaledDeltaTime;
				yield return null;
			}
		}
	}
	private void InternetIsNotAvailable () {
		if (intReach != null)
			intReach (false);
	}
	private void InternetAvailable () {
		if (intReach != null)
			intReach (true);
	}
	private IEnumerator WaitForRealSeconds(float delay){
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + delay){
			yield return null;
		}
	}
}
