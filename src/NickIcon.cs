/*
 * A selectable avatar icon. Clicking it sends its _id to the name window, which moves the choose
 * marker to the matching icon.
 */
using UnityEngine;

public class NickIcon : MonoBehaviour
{
    public int _id;
    public GameObject chooseIcon;

    void OnEnable()
    {

    }

    public void ChangeIcon()
    {
        UIController.Instance.m_NameWindow.ChangeIcon(_id);
    }
}
