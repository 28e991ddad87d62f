/*
 * Plays UI and gameplay sound effects through one persistent instance. On first use it is created
 * from the UISounds prefab in Resources and loads a fixed set of named clips. The static entry
 * points play nothing while Sounds.SoundEnabled is off. PlaySound layers one-shots over each
 * other, while PlayClick and PlaySoundWithAudioSource replace the source's clip and restart it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Object = UnityEngine.Object;

public class UISounds : MonoBehaviour 
{
    private static UISounds Instance;
    
    public AudioSource audioSource;
    /// <summary>
    /// Keys are fixed by Init, and looking up any other name throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, AudioClip> dictionary;
    
    private static void LoadInstance()
    {
        GameObject go = (GameObject)Instantiate(Resources.Load<GameObject>("UISounds"));
        Instance = go.GetComponent<UISounds>();
        Instance.Init();

        // Persisting across scenes lets later calls reuse the same instance instead of reloading
        // the prefab.
        DontDestroyOnLoad(go);
    }

    private void Init()
    {
        dictionary = new Dictionary<string, AudioClip>();
        
        dictionary.Add("click", Resources.Load<AudioClip>("Sounds/click"));
        dictionary.Add("attack", Resources.Load<AudioClip>("Sounds/attack"));
        dictionary.Add("food", Resources.Load<AudioClip>("Sounds/food"));
        dictionary.Add("bag", Resources.Load<AudioClip>("Sounds/bag"));
        dictionary.Add("inventory", Resources.Load<AudioClip>("Sounds/inventory"));
        dictionary.Add("paper", Resources.Load<AudioClip>("Sounds/paper"));
        dictionary.Add("tree", Resources.Load<AudioClip>("Sounds/tree"));
        dictionary.Add("mining", Resources.Load<AudioClip>("Sounds/mining"));
    }

    public void Play(string clipName)
    {
        // PlayOneShot does not interrupt sounds already playing on this source.
        audioSource.PlayOneShot(dictionary[clipName]);
    }

    private void PlayWithAudioSource(string clipName)
    {
        Instance.audioSource.clip = dictionary[clipName];
        // Play restarts the source, cutting off whatever clip it was playing.
        audioSource.Play();
    }

    
    public static void PlayClick()
    {
        if (Sounds.SoundEnabled)
        {
            if (Instance == null) LoadInstance();

            Instance.PlayWithAudioSource("click");
        }
    }

    public static void PlaySound(string clipName)
    {
        if (Sounds.SoundEnabled)
        {
            if (Instance == null) LoadInstance();

            Instance.Play(clipName);
        }
    }
    
    public static void PlaySoundWithAudioSource(string clipName)
    {
        if (Sounds.SoundEnabled)
        {
            if (Instance == null) LoadInstance();

            Instance.PlayWithAudioSource(clipName);
        }
    }

    private void Awake()
    {
        // Also runs during Instantiate in LoadInstance, before Init; a later copy does not replace
        // the stored instance.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
