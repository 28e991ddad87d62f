using UnityEngine;

/// <summary>
/// Persistent music player, loaded from the "MusicPlayer" resource prefab on first use and kept
/// across scenes.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    private static MusicPlayer instance;

    public AudioSource audioSource;

    public static MusicPlayer Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load<GameObject>("MusicPlayer"));
                instance = go.GetComponent<MusicPlayer>();

                DontDestroyOnLoad(go);
            }

            return instance;
        }
    }

    public void Enabled(bool value)
    {
        // Starting only when stopped keeps the music from restarting on every menu load.
        if (!value)
        {
            audioSource.Stop();
        }
        else if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    public void MaxVolume()
    {
        audioSource.volume = 1;
    }
}
