/*
 * Base for popups that show and hide by switching a CanvasGroup's alpha, interactivity and raycast
 * blocking together. Start applies m_IsVisible once. OpenPopup and ClosePopup are virtual so
 * subclasses can add to them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// RequireComponent only ensures a CanvasGroup exists on the object; fadeManager still has to be
/// assigned in the inspector.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class PopupBase : MonoBehaviour
{

    [Header("BASE Popup ELEMENTS")]
    public CanvasGroup fadeManager;
    public bool m_IsVisible;
	
	
    public virtual void Start()
    {

        if (m_IsVisible)
        {
            OpenPopup();
        }
        else
        {
            ClosePopup();
        }
    }

    //проверяет, виден ли Popup
    public bool IsVisible()
    {
        // This is an exact comparison, so an alpha anywhere between 0 and 1 reads as not visible.
        if (fadeManager.alpha == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //принудительно выводит Popup на передний план
    [ContextMenu("ForceOpenPopup")]
    public void ForceOpenPopup()
    {

        // Calls SetOnVisible directly, so any subclass override of OpenPopup is skipped.
        SetOnVisible();
    }

    // выводит Popup на передний план
    [ContextMenu("OpenPopup")]
    public virtual void OpenPopup()
    {
        SetOnVisible();
    }

    // выводит Popup на задний план
    [ContextMenu("ClosePopup")]
    public virtual void ClosePopup()
    {
        SetOffVisible();
    }

    private void SetOnVisible()
    {
        fadeManager.alpha = 1;
        fadeManager.interactable = true;
        fadeManager.blocksRaycasts = true;
    }

    private void SetOffVisible()
    {
        fadeManager.alpha = 0;
        fadeManager.interactable = false;
        fadeManager.blocksRaycasts = false;
    }
}
