/*
 * Keeps one audio controller alive across scenes and drives all game sounds through fixed slots in
 * gameSounds. The first instance to wake becomes _obj and persists; later copies destroy
 * themselves. A stored "musicOn" of 0 means sound is on. soundOnOff flips that setting, and
 * toggleSoundButton then shows the matching icon and mutes or unmutes every source. Each Play
 * method starts or stops one fixed slot from 4 to 12, but only while "GameScene" is loaded.
 * PlayBgMusic takes its slot as an argument instead.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    public static SoundController _obj;
    public GameObject soundHandler;
    public AudioSource[] gameSounds;
    private bool isSoundOn = false;

    public int musicNumber = 0;

    void Awake()
    {
        // A controller kept from an earlier scene wins, and the copy placed in the newly loaded
        // scene removes itself.
        if(_obj)
        {
            Destroy(gameObject);
            return;
        }

        // GetInt returns 0 for a missing key, so sound starts on at first launch. Awake only sets
        // the flag; mute and icons change when toggleSoundButton runs.
        if(PlayerPrefs.GetInt("musicOn") == 0) isSoundOn = true;

        _obj = this;

        // Passing the component keeps its whole GameObject, including the AudioSources, loaded
        // across scene changes.
        DontDestroyOnLoad(this);
    }

    public void soundOnOff()
    {
        if(PlayerPrefs.GetInt("musicOn") == 0)
        {
            PlayerPrefs.SetInt("musicOn", 1);
            isSoundOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("musicOn", 0);
            isSoundOn = true;
        }
        // The pref is saved before the UI is updated, so the stored setting changes even when
        // soundHandler is null.
        toggleSoundButton();
    }

    public void toggleSoundButton()
    {
        // Without a handler, neither the icons nor the mute state change. Child 0 is shown when
        // sound is on and child 1 when it is off.
        if(soundHandler != null)
        {
            if(isSoundOn == true)
            {
                soundHandler.transform.GetChild(0).gameObject.SetActive(true);
                soundHandler.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                soundHandler.transform.GetChild(0).gameObject.SetActive(false);
                soundHandler.transform.GetChild(1).gameObject.SetActive(true);
            }

            // Every source is muted, including background music in any slot.
            for(int i = 0; i < gameSounds.Length; i++)
            {
                gameSounds[i].mute = !isSoundOn;
            }
        }
    }

    /// <summary>
    /// number indexes gameSounds directly, so a value outside the array throws. Outside GameScene,
    /// the call does nothing.
    /// </summary>
    public void PlayBgMusic(bool b_isPlay, int number)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[number].Play();
            }
            else
            {
                gameSounds[number].Stop();
            }
        }
    }

    public void PlayNormalFlyHit(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                // Slots 4 to 12 are each tied to one method, so the inspector order of gameSounds
                // must match these indices.
                gameSounds[4].Play();
            }
            else
            {
                gameSounds[4].Stop();
            }
        }
    }

    public void PlayGreedyFlyHit(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[5].Play();
            }
            else
            {
                gameSounds[5].Stop();
            }
        }
    }

    public void PlayFreezeBubbleHit(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[6].Play();
            }
            else
            {
                gameSounds[6].Stop();
            }
        }
    }

    public void PlayGreedyBubbleHit(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[7].Play();
            }
            else
            {
                gameSounds[7].Stop();
            }
        }
    }

    public void PlayJump(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[8].Play();
            }
            else
            {
                gameSounds[8].Stop();
            }
        }
    }

    public void PlayAchievement(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[9].Play();
            }
            else
            {
                gameSounds[9].Stop();
            }
        }
    }

    public void PlayGoldenFlyAppear(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[10].Play();
            }
            else
            {
                gameSounds[10].Stop();
            }
        }
    }

    public void PlayGameOver(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[11].Play();
            }
            else
            {
                gameSounds[11].Stop();
            }
        }
    }

    public void GoldenFlyEat(bool b_isPlay)
    {
        if (Application.loadedLevelName == "GameScene")
        {
            if (b_isPlay)
            {
                gameSounds[12].Play();
            }
            else
            {
                gameSounds[12].Stop();
            }
        }
    }

    public void StopAllSFX()
    {
        // Starting at 4 skips slots 0 to 3, so a clip that PlayBgMusic started there keeps
        // playing.
        for (int i = 4; i < gameSounds.Length; i++)
        {
            if (gameSounds[i].isPlaying)
            {
                gameSounds[i].Stop();
            }
        }
    }

}
