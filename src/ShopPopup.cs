/*
 * Shop popup that first lets PopupBase apply its start visibility, then gives each label a font
 * from FontSelector and a text from Words by key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopPopup : PopupBase {

    public Text mainLabel;
    public Text shopLabel;
    public Text discriptionLabel;
    public Text noadsLabel;
    public Text weaponLabel;
    public Text fullGameLabel;
    public Text disc1Label;
    public Text disc2Label;
    public Text disc3Label;

    public override void Start()
    {
        // base.Start runs first, so the popup is opened or closed before the labels are filled.
        base.Start();
        shopLabel.font = FontSelector.GetFont();
        mainLabel.font = FontSelector.GetFont();
        noadsLabel.font = FontSelector.GetFont();
        weaponLabel.font = FontSelector.GetFont();
        fullGameLabel.font = FontSelector.GetFont();
        disc1Label.font = FontSelector.GetFont();
        disc2Label.font = FontSelector.GetFont();
        disc3Label.font = FontSelector.GetFont();

        // shopLabel and mainLabel both use the shop key, so they always show the same text.
        shopLabel.text = Words.GetWords("shop");
        mainLabel.text = Words.GetWords("shop");
        noadsLabel.text = Words.GetWords("noads");
        weaponLabel.text = Words.GetWords("weapon");
        fullGameLabel.text = Words.GetWords("fullgame");
        disc1Label.text = Words.GetWords("withoutads");
        disc2Label.text = Words.GetWords("allCars");
        disc3Label.text = Words.GetWords("allWeapon");
    }
}
