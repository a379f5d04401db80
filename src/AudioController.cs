/*
 * Plays the game's UI and effect sounds and sets mixer volumes from saved preferences. One
 * persistent instance survives scene loads, and Start applies the saved sound and music levels
 * through Volume. StopMenuMusic fades the music group out and back in while a coroutine swaps the
 * clip on MusicObject.Instance at the silent midpoint. Each play method loads a clip into its
 * AudioSource, chosen at random, by alternation or by a flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioController : MonoBehaviour 
{

    public static AudioController Instance;

    public AudioMixerGroup _soundMixer;
    public AudioMixerGroup _engineMixer;
    public AudioMixerGroup _musicMixer;

    public AudioSource tap;
    public AudioSource otherSoundSource;
    public AudioSource shopSuccessSource;
    public AudioSource startSource;
    public AudioSource changeWeaponInGameSource;

    public List<AudioClip> taps;

    public List<AudioClip> changeWeapons;
    public List<AudioClip> updateStateClips;
    public List<AudioClip> startClips;

    public AudioClip dailySuccess;
    public AudioClip shopSuccessClip;
    int activeChangeWeaponSound = 0;
    private float musicDelay = 0.5f;
	// Use this for initialization
	void Start () 
	{

        // The first instance claims Instance. Later copies, such as those in a reloaded scene,
        // destroy themselves and return before touching the mixers.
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
        Instance._soundMixer.audioMixer.SetFloat("soundVolume", this.Volume(Prefs.GetFloatPrefs(Prefs.soundVolume)));
        Instance._musicMixer.audioMixer.SetFloat("musicVolume", this.Volume(Prefs.GetFloatPrefs(Prefs.musicVolume)));
		
	}


    /// <summary>
    /// Maps a 0..1 slider value linearly onto the mixer parameter: 0.5 gives -10 and 1 gives 5.
    /// Values under 0.005 jump to -80, so a near-zero slider is silent instead of sitting near -25.
    /// </summary>
    public float Volume(float _val)
    {
        float vol = _val * 30 - 25f;
        if (_val < 0.005f)
            vol = -80f;
        return vol;
    }

    /// <summary>
    /// Fades the music out over musicDelay, swaps the clip after musicDelay, then fades back in
    /// after the same delay. With 0.5 the whole change takes one second. An unknown _state still
    /// fades but keeps the current clip.
    /// </summary>
    public void StopMenuMusic(string _state)
    {
        LeanTween.value(gameObject, VolumeMusic, Prefs.GetFloatPrefs(Prefs.musicVolume), 0f, musicDelay).setEase(LeanTweenType.easeInOutSine);
        StartCoroutine(ChangeMusicClip(_state));
        LeanTween.value(gameObject, VolumeMusic, 0f, Prefs.GetFloatPrefs(Prefs.musicVolume), musicDelay).setEase(LeanTweenType.easeInOutSine).setDelay(musicDelay);
    }

    IEnumerator ChangeMusicClip(string _state)
    {
        switch (_state)
        {
            case "toMenu":

                yield return new WaitForSeconds(musicDelay);
                MusicObject.Instance.GetComponent<AudioSource>().clip = MusicObject.Instance.musicInMenu;
                MusicObject.Instance.GetComponent<AudioSource>().Play();
                break;

            case "toGame":

                yield return new WaitForSeconds(musicDelay);
                MusicObject.Instance.GetComponent<AudioSource>().clip = MusicObject.Instance.musicInGame;
                MusicObject.Instance.GetComponent<AudioSource>().Play();
                break;
        }
    }

    void VolumeMusic(float _val)
    {
        AudioController.Instance._musicMixer.audioMixer.SetFloat("musicVolume", Instance.Volume(_val));
    }
    public void Tap()
    {
        // Random.Range with ints excludes the upper bound, so every index in taps is reachable; an
        // empty list throws.
        tap.clip = taps[Random.Range(0, taps.Count)];
        tap.Play();
    }

    public void DailySuccess()
    {
        otherSoundSource.clip = dailySuccess;
        otherSoundSource.Play();
    }
    public void ChangeWeapon()
    {
        // Flips between index 0 and 1, so the first call plays changeWeapons[1]. The list needs at
        // least two clips.
        if (activeChangeWeaponSound == 0)
        {

            activeChangeWeaponSound = 1;
        }
        else 
        {
            activeChangeWeaponSound = 0;
        }

        otherSoundSource.clip = changeWeapons[activeChangeWeaponSound];
        otherSoundSource.Play();
    }

    public void ShopSuccess()
    {
        shopSuccessSource.clip = shopSuccessClip;
        shopSuccessSource.Play();
    }

    public void UpdateSound(bool state)
    {
        if (state == true)
        {
            otherSoundSource.clip = updateStateClips[0];
        }
        else
        {
            otherSoundSource.clip = updateStateClips[1];
        }
        
        otherSoundSource.Play();
    }

    public void StartSound()
    {
        startSource.clip = startClips[Random.Range(0,startClips.Count)];
        startSource.Play();
    }

    public void ChangeWeaponInGame()
    {
        // Plays whatever clip the source already holds and does not restart it while it is still
        // playing.
        if(!changeWeaponInGameSource.isPlaying)
        {
            changeWeaponInGameSource.Play();
        }
       
    }
}
