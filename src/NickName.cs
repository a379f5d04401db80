/*
 * Runs the nickname popup. It sets the label fonts and text from the localized words, fills the
 * input from the saved nickname or a localized prompt, and highlights the saved icon. Closing the
 * popup saves whatever the input holds, refreshes the nickname label, and then asks the no-ads
 * window to open.
 */
using UnityEngine;
using UnityEngine.UI;

public class NickName : PopupBase {

    public Text nickLabel;
    public InputField inputLabel;
    //Translate
    public Text doneLabel;
    public Text mainLabel;

    public override void Start()
    {
        base.Start();
        mainLabel.font = FontSelector.GetFont();
        doneLabel.font = FontSelector.GetFont();
        mainLabel.text = Words.GetWords("name");
        doneLabel.text = Words.GetWords("done");
        // If no name is saved, the input shows the localized prompt instead.
        if (Prefs.GetStringPrefs(Prefs.nickName) == string.Empty)
        {
            inputLabel.text = Words.GetWords("yourNickname");
        }
        else
        {
            inputLabel.text = Prefs.GetStringPrefs(Prefs.nickName);
        }
        ChangeIcon(Prefs.GetIntPrefs(Prefs.nickIcons));
        Initialize();
    }

    void Initialize()
    {
        nickLabel.font = FontSelector.GetFont();
        if (Prefs.GetStringPrefs(Prefs.nickName) == string.Empty)
        {
            // An empty saved name is replaced in prefs by the localized prompt, so the label and
            // later reads show that prompt instead of a blank.
            Prefs.SetStringPrefs(Prefs.nickName, Words.GetWords("yourNickname"));
            nickLabel.text = Prefs.GetStringPrefs(Prefs.nickName);
        }
        else
        {
            nickLabel.text = Prefs.GetStringPrefs(Prefs.nickName);
        }
    }

    public void OpenNickNameWindow()
    {
        OpenPopup();
    }

    public void CloseNickNameWindow()
    {
        ClosePopup();
        // The input text is saved as it is, which includes the prompt if the player did not edit
        // it.
        Prefs.SetStringPrefs(Prefs.nickName, inputLabel.text);
        Initialize();
        UIController.Instance.m_NoAdsWindow.OpenNoAdsWindow();      
    }

    public void ChangeIcon(int _id)
    {
        Prefs.SetIntPrefs(Prefs.nickIcons, _id);
        // Searches the active NickIcon objects and shows the choose marker only on the one whose
        // _id matches the saved icon. Inactive icons are not found, so their markers keep their
        // old state.
        NickIcon[] nickIcon = GameObject.FindObjectsOfType<NickIcon>();
        foreach (NickIcon icon in nickIcon)
        {
            if (icon._id == Prefs.GetIntPrefs(Prefs.nickIcons))
            {
                icon.chooseIcon.SetActive(true);
            }
            else
            {
                icon.chooseIcon.SetActive(false);
            }
        }
    }
}
