using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour {
	public static string sceneName;
	public GameObject spinner;
	private float rotationZ;
	public Slider loader;
	public Text percentLabel;

	private float timeAnim = 1f;
	private float timeFreeze = 0.3f;
	public List<Sprite> weaponsArray;

	void Start () {
		// Reset because the previous scene may have been left while paused.
		Time.timeScale = 1; //устанавливаем время
		StartCoroutine (loadScene ()); //загружаем нужную сцену по таймеру
	}

	IEnumerator loadScene() {//загрузчик сцены с асинхроном и анимациями
		// Waits so the loading screen can show before the load starts. sceneName must be set
		// before this scene is loaded.
		yield return new WaitForSeconds (0.1f);
		AsyncOperation async = SceneManager.LoadSceneAsync(sceneName); //загружаем сцену по имени
		while(!async.isDone) {//пока сцена неактивна
			// progress stays near 0.9 while the loaded scene is being activated, so 0.9 is shown
			// as 100%.
			float p = async.progress; //обновляем лоадер согласно прогресса
			if (p >= 0.9f) {
				p = 0.999f;
			}
			loader.value = p;
			percentLabel.text = string.Format ("{0:0}", p * 100f) + "%"; //обновление процентов лоадера
			yield return true;
		}
	}
}
