/*
 * Holds the sound and music on/off settings in a lazily created static instance whose constructor
 * reads them from PlayerPrefs. Setters write through to PlayerPrefs as 1 or -1 and update the
 * cached value, while getters only read the cache.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class Sounds 
{
    private static Sounds Instance;
    
    private bool soundEnabled;
    private bool musicEnabled;

    public static bool SoundEnabled
    {
        get
        {
            if (Instance == null) Instance = new Sounds();

            return Instance.soundEnabled;
        }

        set
        {
            if (Instance == null) Instance = new Sounds();

            PlayerPrefs.SetInt("SoundEnabled", value ? 1 : -1);

            Instance.soundEnabled = value;
        }
    }

    public static bool MusicEnabled
    {
        get
        {
            if (Instance == null) Instance = new Sounds();

            return Instance.musicEnabled;
        }

        set
        {
            if (Instance == null) Instance = new Sounds();

            PlayerPrefs.SetInt("MusicEnabled", value ? 1 : -1);

            Instance.musicEnabled = value;
        }
    }

    public Sounds()
    {
        // A stored -1 reads as off, and a missing key yields 1, so both settings default to on.
        soundEnabled = (PlayerPrefs.GetInt("SoundEnabled", 1)) > 0;
        musicEnabled = (PlayerPrefs.GetInt("MusicEnabled", 1)) > 0;
    }
}
