using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Race scene controller. It spawns the player's car at a random start point, then puts one bot car
/// on each start point still free, and every bot chases the player.
/// </summary>
public class Main3D : MonoBehaviour {
	public static Main3D Instance;
	public GameObject FollowingCamera; //камера, что следит за игроком
	public GameObject playerCar; //тачка игрока в сцене
	public GameObject[] startPos; //все стартовые позиции
	public List<GameObject> enemieCars; //массив тачек, что могут быть противниками игрока
	public GameObject redSphere;
	public List<GameObject> carsOnTrack; //массив ссылок на машины участвующие в заезде
	public bool canMoveBot;

	/// <summary>
	/// Awake runs before any Start, so startPos is filled before Start places cars. The first
	/// instance becomes the singleton.
	/// </summary>
	private void Awake() {
		canMoveBot = true;
		if (!Instance)
			Instance = this;
		// The scene needs at least one object tagged "startPosition"; with none, startPos[0] below
		// throws.
		startPos = GameObject.FindGameObjectsWithTag("startPosition"); //найдем метки стартовых позиций в секунду запуска сцены
	}
	private void Start() {
		// The player must be created first: RaceMode skips the start point it has marked as taken,
		// and bots use playerCar.transform as their chase target.
		CreatePlayerCar(Prefs.GetIntPrefs(Prefs.currentCar));
		RaceMode(); //создание машин для гонки
		if (AudioController.Instance != null)
			AudioController.Instance.StopMenuMusic("toGame"); //выключим музыку в главном меню
	}
	private void CreatePlayerCar() {
		int currentCar = MainMenu.currentCar; //какая лежит модель префаба в этот момент в памяти игры
		int randomStartPos = Random.Range(0, startPos.Length); //выбираем случайную стартоваую позицию для игрока
		GameObject carInstance = Instantiate(CarDataManager.Instance.carList[currentCar].gamePrefab, startPos[randomStartPos].transform.position, Quaternion.identity); //создаем машину на момент запуска игры в рандомной позиции
		startPos[randomStartPos].GetComponent<StartPosition>().emptyPlace = false; //помечаем позицию что она занята игроком 
		carsOnTrack.Add(carInstance); //добавляем ссылку на машину игрока в массив участвующих машин в заезде
		FollowingCamera.GetComponent<RCC_Camera>().playerCar = carInstance.transform; //говорим камере за какой машиной следовать
		playerCar = FollowingCamera.GetComponent<RCC_Camera>().playerCar.gameObject; //запоминаем ссылку на машину игрока
		playerCar.GetComponent<RCC_CarControllerV3>().AIController = false; //выбираем управление пользователем
		playerCar.GetComponent<CarCharacteristics>().InitiateCar();
		playerCar.transform.LookAt(startPos[randomStartPos].GetComponent<StartPosition>().direction.transform.position); //машина оборачивается лицом в сторону легкого столкновения другой машины
	}
	/// <summary>
	/// The car index comes from saved prefs, not from the argument. The engine starts after a short
	/// random delay.
	/// </summary>
	public void CreatePlayerCar(int id) {
		int currentCar = Prefs.GetIntPrefs (Prefs.currentCar); //какая лежит модель префаба в этот момент в памяти игры
		int randomStartPos = Random.Range(0, startPos.Length); //выбираем случайную стартоваую позицию для игрока
		GameObject carInstance = Instantiate(CarDataManager.Instance.carList[currentCar].gamePrefab, startPos[randomStartPos].transform.position, Quaternion.identity); //создаем машину на момент запуска игры в рандомной позиции
		startPos[randomStartPos].GetComponent<StartPosition>().emptyPlace = false; //помечаем позицию что она занята игроком 
		carsOnTrack.Add(carInstance); //добавляем ссылку на машину игрока в массив участвующих машин в заезде
		FollowingCamera.GetComponent<RCC_Camera>().playerCar = carInstance.transform; //говорим камере за какой машиной следовать
		playerCar = FollowingCamera.GetComponent<RCC_Camera>().playerCar.gameObject; //запоминаем ссылку на машину игрока
		playerCar.GetComponent<RCC_CarControllerV3>().AIController = false; //выбираем управление пользователем
		playerCar.GetComponent<CarCharacteristics>().InitiateCar();
		StartCoroutine(StartEngine(playerCar.GetComponent<RCC_CarControllerV3>()));
		playerCar.transform.LookAt(startPos[randomStartPos].GetComponent<StartPosition>().direction.transform.position); //машина оборачивается лицом в сторону легкого столкновения другой машины
	}
	private IEnumerator StartEngine(RCC_CarControllerV3 _car) {
		// The float Random.Range includes both ends, so each engine starts 0.1–0.7 s later and the
		// cars don't all start on the same frame.
		yield return new WaitForSeconds(Random.Range(.1f, .7f));
		_car.StartEngine();
	}
	/// <summary>
	/// One bot per free start point: with 6 start points and the player on one, 5 bots are created.
	/// </summary>
	private void RaceMode() {
		foreach (var item in startPos) { //обход по массиву стартовых позиций
			if (item.GetComponent<StartPosition>().emptyPlace) { //если место свободно
				// The int Random.Range excludes the upper bound, giving 0..Count-1. The same
				// prefab can be picked more than once.
				int randomCar = Random.Range(0, enemieCars.Count); //ид случайной машины
				GameObject carInstance = Instantiate(enemieCars[randomCar], item.transform.position, Quaternion.identity); //создание нужной машины
				carInstance.GetComponent<CarCharacteristics>().isBot = true; //помечаем машину как ии бота
				if (!carInstance.GetComponent<RCC_AICarController>()) {
					carInstance.AddComponent<RCC_AICarController>(); //добовляем данж - преследование машины игрока
				}
				carInstance.GetComponent<RCC_AICarController>().targetChase = playerCar.transform; //цель преследования - машина игрока
				carInstance.GetComponent<RCC_AICarController>().carController.canControl = true; //может управлять
				item.GetComponent<StartPosition>().emptyPlace = false; //помечаем свободную позицию как занятую
				carsOnTrack.Add(carInstance); //добовляем машину в массив машин участвующих во вьезде
				carInstance.AddComponent<AI_myController>(); //скрипт ии - избегание препядствий
				carInstance.GetComponent<CarCharacteristics>().InitiateCar();
				carInstance.transform.LookAt(item.GetComponent<StartPosition>().direction.transform.position); //машина оборачивается лицом в сторону легкого столкновения другой машины
				StartCoroutine(StartEngine(carInstance.GetComponent<RCC_CarControllerV3>()));
			}
		}
	}
	/// <summary>
	/// Uses any random start point and ignores emptyPlace, so the new bot can spawn on top of
	/// another car. The point is not marked as taken.
	/// </summary>
	public void CreateBotCar() {
		int randomStartPos = Random.Range(0, startPos.Length); //случайная стартовая позиция для новой машины
		int randomCar = Random.Range(0, enemieCars.Count); //случайный префаб для новой машины
		GameObject carInstance = Instantiate(enemieCars[randomCar], startPos[randomStartPos].transform.position, Quaternion.identity); //создание машины
		carInstance.GetComponent<CarCharacteristics>().isBot = true; //помечаем машину как ии бота
		if (!carInstance.GetComponent<RCC_AICarController>())
			carInstance.AddComponent<RCC_AICarController>(); //добовляем данж - преследование машины игрока
		carInstance.GetComponent<RCC_AICarController>().targetChase = playerCar.transform; //цель преследования - машина игрока
		carInstance.GetComponent<RCC_AICarController>().carController.canControl = true; //может управлять
		carsOnTrack.Add(carInstance);
		carInstance.AddComponent<AI_myController>(); //скрипт ии - избегание препядствий
		carInstance.GetComponent<CarCharacteristics>().InitiateCar();
		carInstance.transform.LookAt(startPos[randomStartPos].GetComponent<StartPosition>().direction.transform.position); //машина оборачивается лицом в сторону легкого столкновения другой машины
		StartCoroutine(StartEngine(carInstance.GetComponent<RCC_CarControllerV3>()));
	}
	public void ToMenu() {
		// The pause menu sets timeScale to 0, and that value survives scene loads.
		Time.timeScale = 1f;
		if(AudioController.Instance != null)
			AudioController.Instance.StopMenuMusic("toMenu"); //включим музыку в главном меню
		// LoadingScene reads this static name and then loads the scene asynchronously.
		LoadingScene.sceneName = "MainMenu";
		UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
	}
}
