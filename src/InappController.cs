using UnityEngine;

public class InappController : MonoBehaviour {
	public static InappController Instance; //синглтон - Инапп

	public delegate void Inapp(); //делегат события покупки
	public static event Inapp firstInappEvent;
	public static event Inapp secondInappEvent; //2
	public static event Inapp noadsInappEvent;
	public static event Inapp noadsInappEvent2;
	public static event Inapp allweaponInappEvent;
	public static event Inapp allInappEvent;


	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep; //спящий режим устройства отключен
		if (Instance == null) //устанавливаем синглтон
			Instance = this;
	}

	public void FailInapp () {
		GoogleMobileAdsDemoScript.Instance.ShowInterstitial (); //оказать полноэкранную рекламу
		print ("fail inapp");
	}

	void Update () {
	}
	/// <summary>
	/// Ids: 0 and 1 add money from moneyInapp[id]; 2 is the full pack; 3 unlocks all weapons; 4
	/// removes ads. Any other id only plays the sound.
	/// </summary>
	public void Buy (int _id) { //покупка

		if (AudioController.Instance != null)
			AudioController.Instance.ShopSuccess (); //включить звук при покупке
		switch (_id) { //по айди
		case 0:
			Characteristics.AddMoney (Characteristics.moneyInapp[_id]); //начислить деньги
			if (firstInappEvent != null)
				firstInappEvent (); //вызов методов
			break;
		case 1:
			Characteristics.AddMoney (Characteristics.moneyInapp[_id]);
			if (secondInappEvent != null)
				secondInappEvent ();
			break;
		case 2: //полный набор
			print ("open all");
			// Sets the flags of ids 3 and 4 as well, but does not pay the buyNoAds money bonus.
			Prefs.SetIntPrefs (Prefs.nonConsInapp1, 1);
			Prefs.SetIntPrefs (Prefs.nonConsInapp2, 1);
			Prefs.SetIntPrefs (Prefs.nonConsInapp3, 1);
			Prefs.SetIntPrefs (Prefs.allWeapon, 1);
			Prefs.SetIntPrefs (Prefs.allCars, 1);
			Prefs.SetIntPrefs (Prefs.disableAds, 1);
			Prefs.SetIntPrefs (Prefs.fullPack, 1);
			DisableAds ();
			if (noadsInappEvent2 != null) {
				noadsInappEvent2 ();
			}
			if (allInappEvent != null)
				allInappEvent ();
			if (allweaponInappEvent != null)
				allweaponInappEvent ();
			break;
		case 3: //все орудия
			print ("open all weapons");
			Prefs.SetIntPrefs (Prefs.nonConsInapp2, 1);
			Prefs.SetIntPrefs (Prefs.allWeapon, 1);
			if (allweaponInappEvent != null)
				allweaponInappEvent ();
			break;
		case 4: //нет рекламы
			print ("noasd");
			Prefs.SetIntPrefs (Prefs.nonConsInapp1, 1);
			DisableAds ();
			// The buyNoAds flag makes the bonus money pay out only once, even if this purchase is
			// processed again.
			if (Prefs.GetIntPrefs (Prefs.buyNoAds) != 1) { //если покупка (бонус за покупку отсутствия рекламы) не предоставлялась за покупку, отметить как предоставленная и начислить деньги
				Prefs.SetIntPrefs (Prefs.buyNoAds, 1);
				Characteristics.AddMoney (Characteristics.bonusMoneyOnRemoveAds);
			}
			if (noadsInappEvent != null) {
				noadsInappEvent ();
			}
			break;
		}
	}
	private void DisableAds() {//функция отключения рекламы
		Prefs.SetIntPrefs(Prefs.disableAds, 1);
		// Needs a GoogleMobileAdsDemoScript on the same GameObject.
		GetComponent<GoogleMobileAdsDemoScript>().DestroyBanners();//уничтожение баннеров
		print ("disable ads all");
	}
}
