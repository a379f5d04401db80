/*
 * Opening the popup first shows lock icon i exactly when level i is locked. ChangeLevel ignores a
 * locked id; otherwise it stores the active level, sets the location and the target scene name,
 * then loads LoadingScene, which goes on to that scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChange : PopupBase {
	public List<GameObject> lockIcons;

	public override void OpenPopup() {
		for (int i = 0; i < lockIcons.Count; i++) {
			lockIcons[i].SetActive(LevelDataManager.Instance.IsLockLevel(i));
		}
		base.OpenPopup();
	}

	public void ChangeLevel(int _id) {
		if (LevelDataManager.Instance.IsLockLevel(_id)) {
			return;
		}
		Prefs.SetIntPrefs(Prefs.activeLevel, _id);
		Characteristics.currentLocation = LevelDataManager.Instance.levelList[_id].changeLocation;
		LoadingScene.sceneName = LevelDataManager.Instance.levelList[_id].sceneName;
		SceneManager.LoadScene("LoadingScene");
	}
}
