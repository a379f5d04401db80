/*
 * On Start it records that the game came through this scene and loads LoadingScene with MainMenu
 * as its target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour {
	public static bool fromStartScene;

	void Start () {
		fromStartScene = true;
		LoadingScene.sceneName = "MainMenu";
		SceneManager.LoadScene ("LoadingScene");
	}
}
