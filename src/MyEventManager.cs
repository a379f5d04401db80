/*
 * Static relay that raises closeInterstitial; with no subscribers the event is null, and
 * SendCloseInterstitial does nothing.
 */
using UnityEngine;

public class MyEventManager : MonoBehaviour
{
    public delegate void Alert();

    public static event Alert closeInterstitial;

    public static void SendCloseInterstitial()
    {
        if (closeInterstitial != null)
        {
            closeInterstitial();
        }
    }
}
