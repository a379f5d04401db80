/*
 * Keeps one persistent music player across scene loads. The first instance becomes Instance and
 * starts musicInMenu, while later copies destroy themselves. AudioController swaps its clip
 * between the menu and game tracks.
 */
using UnityEngine;

public class MusicObject : MonoBehaviour 
{

    public static MusicObject Instance;

	// Use this for initialization
	void Start () 
	{
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StartMusic(musicInMenu);
	}

    public AudioClip musicInMenu;
    public AudioClip musicInGame;
    public void StartMusic(AudioClip _clip)
    {
        GetComponent<AudioSource>().clip = _clip;
        GetComponent<AudioSource>().Play();

    }
}
