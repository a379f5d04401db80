/*
 * Popup with no behaviour of its own; it opens or closes at Start according to
 * PopupBase.m_IsVisible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelPopup : PopupBase {

}
