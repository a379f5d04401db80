/*
 * Holds scene references to the menu's windows behind a static Instance.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public static UIController Instance;


    public ShopPopup m_ShopWindow;
    public Settings m_SettingWindow;
    public LeaderboardMain m_LeaderboardWindow;
    public NickName m_NameWindow;
    public DailyMain m_DailyWindow;
    public LevelChange m_LevelWindow;
    public NoAdsWindow m_NoAdsWindow;
    public ConfirmWindow m_ConfirmWindow;

    private void Awake()
    {
        // Only the first instance to wake is stored; later ones stay alive but cannot be reached
        // through Instance.
        if (!Instance)
        {
            Instance = this;
        }
    }
}
