/*
 * A notification popup shown when the player cannot afford something. Start registers it as the
 * static Instance and sets its localized labels. OpenWindow picks one of two sub-panels by type
 * and then opens the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoMoneyWindow : PopupBase
{
    public static NoMoneyWindow Instance;
    public GameObject moneySubWindow;
    public GameObject weaponSubWindow;
    //Label
    public Text moneyDiscriptionLabel;
    public Text moneyValueLabel;
    public Text weaponDiscriptionLabel;
    //Translate
    public Text mainLabel;


    public override void Start()
    {
        // Only the first instance is kept. Because Instance is set in Start, anything that reads
        // it before this Start runs sees null.
        if (Instance == null)
        {
            Instance = this;
        }
        moneyDiscriptionLabel.font = FontSelector.GetFont();
        moneyValueLabel.font = FontSelector.GetFont();
        weaponDiscriptionLabel.font = FontSelector.GetFont();
        mainLabel.font = FontSelector.GetFont();
        mainLabel.text = Words.GetWords("notification");
        base.Start();
    }

    public void OpenWindow(int _typeWindow)
    {
        // Both sub-panels are hidden first so that only the chosen one is shown.
        moneySubWindow.SetActive(false);
        weaponSubWindow.SetActive(false);
        switch (_typeWindow)
        {
            // Type 0 shows the money panel, with the amount taken from entry 1 of moneyInapp.
            case 0:
                moneyDiscriptionLabel.text = Words.GetWords("getMoney");
                moneyValueLabel.text = Characteristics.moneyInapp[1].ToString();
                moneySubWindow.SetActive(true);
                break;
            // Type 1 shows the weapon panel. Any other value opens the popup with both panels
            // hidden.
            case 1:
                weaponDiscriptionLabel.text = Words.GetWords("allWeapon");
                weaponSubWindow.SetActive(true);
                break;
        }
        OpenPopup();
    }

    public void ClickToNoMoneyBTN()
    {
        OpenWindow(0);
    }

    public void CloseWindow()
    {
        ClosePopup();
    }
}
