/*
 * Drives the main menu. At start it initializes the Heyzap ad SDK, prefetches a video ad, and sets
 * each sound and music toggle pair to match the saved settings in Sounds. It also resets time
 * scale, applies the music setting to MusicPlayer and keeps the screen awake. Each frame it shows
 * the video ad as soon as one is available, shows an interstitial once after ten seconds, and
 * quits on Escape. The toggle handlers write the new setting through Sounds and swap which button
 * of each pair is visible.
 */
using UnityEngine;
using Heyzap;

public class MainMenu : MonoBehaviour 
{
    public GameObject soundButtonOn;
    public GameObject soundButtonOff;
    public GameObject musicButtonOn;
    public GameObject musicButtonOff;
    
    private bool adShowed;
    private float timer;

    /// <summary>
    /// Cleared when the video ad is shown, so Update shows at most one video ad per menu instance.
    /// </summary>
    private bool _adSimple = true;
    
    private void Awake()
    {
        
     
    }
    
    private void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZVideoAd.Fetch();
        
        soundButtonOn.SetActive(Sounds.SoundEnabled);
        soundButtonOff.SetActive(!Sounds.SoundEnabled);
        
        musicButtonOn.SetActive(Sounds.MusicEnabled);
        musicButtonOff.SetActive(!Sounds.MusicEnabled);
        
        // Time scale is global and survives scene loads, so it is reset here to make menu timers
        // run.
        Time.timeScale = 1;
        
        MusicPlayer.Instance.Enabled(Sounds.MusicEnabled);
        MusicPlayer.Instance.MaxVolume();
        
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    
    private void Update()
    {
        if(_adSimple && HZVideoAd.IsAvailable())
        {
            _adSimple = false;
            HZVideoAd.Show();
        }
        if (!adShowed)
        {
            // Counts only until the interstitial is shown; at 60 fps it passes 10 after about 601
            // frames.
            if(timer > 10)
            {
                ShowAd();
                adShowed = true;
            }
            timer += Time.deltaTime;
        }
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void OnPlayButton()
    {
        UISounds.PlayClick();
        
        Application.LoadLevel("Loading");
        
    }

    public void OnSoundOnButton()
    {
        // Sound is disabled before the click, so PlayClick, which checks SoundEnabled, stays
        // silent when sound is turned off.
        Sounds.SoundEnabled = false;
        UISounds.PlayClick();
        
        soundButtonOn.SetActive(false);
        soundButtonOff.SetActive(true);
    }

    public void OnSoundOffButton()
    {
        // Enabled before the click so the click is heard when sound is turned back on.
        Sounds.SoundEnabled = true;
        UISounds.PlayClick();

        soundButtonOn.SetActive(true);
        soundButtonOff.SetActive(false);
    }

    public void OnMusicOnButton()
    {
        UISounds.PlayClick();

        musicButtonOn.SetActive(false);
        musicButtonOff.SetActive(true);

        Sounds.MusicEnabled = false;

        MusicPlayer.Instance.Enabled(false);
    }

    public void OnMusicOffButton()
    {
        UISounds.PlayClick();
        
        musicButtonOn.SetActive(true);
        musicButtonOff.SetActive(false);

        Sounds.MusicEnabled = true;

        MusicPlayer.Instance.Enabled(true);
    }


    public void ShowAd()
    {
        HZInterstitialAd.Show();
    }
}
