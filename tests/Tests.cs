using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Heyzap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game's classes as the start does; singletons and PlayerPrefs are process-wide, so
// each test starts from cleared settings.
public class Tests
{
    /// <summary>
    /// Resources is one process-wide dictionary, so registering once serves every test, including
    /// the MusicPlayer that MusicPlayer.Instance instantiates on first use and keeps.
    /// </summary>
    static Tests() => Example.RegisterResources();

    public Tests()
    {
        // DeleteAll also rewrites the temp file, so the example program's next run starts with no
        // saved settings as well.
        PlayerPrefs.DeleteAll();
        // The field name must match the private static field exactly, or GetField returns null and
        // SetValue throws.
        typeof(Sounds).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AudioSource.lastPlayed = null;
        // The expected numbers below are worked out with 0.1 s frames and fixed steps.
        Time.deltaTime = Time.fixedDeltaTime = 0.1f;
    }

    [Fact]
    public void MenuStartMirrorsSavedFlagsAndSetsMusic()
    {
        // -1 is the value saved for off (the sound test below reads -1 after sound is turned off).
        PlayerPrefs.SetInt("SoundEnabled", -1);
        PlayerPrefs.SetInt("MusicEnabled", -1);
        // The music is started and turned down first so that the effect of Start, stopped music at
        // volume 1, can be seen.
        MusicPlayer.Instance.Enabled(true);
        MusicPlayer.Instance.audioSource.volume = 0.3f;

        var menu = Example.Menu();

        Assert.True(!menu.soundButtonOn.activeSelf && menu.soundButtonOff.activeSelf);
        Assert.True(!menu.musicButtonOn.activeSelf && menu.musicButtonOff.activeSelf);
        Assert.False(MusicPlayer.Instance.audioSource.isPlaying);
        Assert.Equal(1, MusicPlayer.Instance.audioSource.volume);
    }

    [Fact]
    public void SoundButtonsSaveSwapAndClickOnlyWhenTurnedOn()
    {
        var menu = Example.Menu();

        // The shown On button turns sound off. It saves -1 and swaps the buttons, and no click is
        // heard because sound is now off.
        menu.OnSoundOnButton();
        Assert.Equal(-1, PlayerPrefs.GetInt("SoundEnabled", 0));
        Assert.True(!menu.soundButtonOn.activeSelf && menu.soundButtonOff.activeSelf);
        Assert.Null(AudioSource.lastPlayed);

        menu.OnSoundOffButton();
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled", 0));
        Assert.True(menu.soundButtonOn.activeSelf && !menu.soundButtonOff.activeSelf);
        Assert.Equal("click", AudioSource.lastPlayed.name);
    }

    [Fact]
    public void MusicButtonsSaveSwapAndStopOrRestartMusic()
    {
        var menu = Example.Menu();

        // Turning music off stops the persistent player, and the Off button starts it again;
        // MusicPlayer.Enabled plays only when the music is stopped.
        menu.OnMusicOnButton();
        Assert.Equal(-1, PlayerPrefs.GetInt("MusicEnabled", 0));
        Assert.True(!menu.musicButtonOn.activeSelf && menu.musicButtonOff.activeSelf);
        Assert.False(MusicPlayer.Instance.audioSource.isPlaying);

        menu.OnMusicOffButton();
        Assert.Equal(1, PlayerPrefs.GetInt("MusicEnabled", 0));
        Assert.True(menu.musicButtonOn.activeSelf && !menu.musicButtonOff.activeSelf);
        Assert.True(MusicPlayer.Instance.audioSource.isPlaying);
    }

    [Fact]
    public void PlayClicksAndLoadsTheLoadingLevel()
    {
        Example.Menu().OnPlayButton();

        Assert.Equal("click", AudioSource.lastPlayed.name);
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void MenuShowsVideoOnceInterstitialAfterTenSecondsAndQuitsOnEscape()
    {
        var menu = Example.Menu();
        // These static counts carry over from earlier tests, so the test compares them against the
        // values taken here.
        int videos = HZVideoAd.shownCount, interstitials = HZInterstitialAd.shownCount;
        // With 1 s frames each Update stands for one second the menu is open.
        Time.deltaTime = 1;
        Application.hasQuit = false;

        // After 11 s one video has been shown and no interstitial yet. Ten more seconds bring
        // exactly one interstitial and no second video.
        for (int frame = 0; frame < 11; frame++) menu.gameObject.SendMessage("Update");
        Assert.Equal(videos + 1, HZVideoAd.shownCount);
        Assert.Equal(interstitials, HZInterstitialAd.shownCount);

        for (int frame = 0; frame < 10; frame++) menu.gameObject.SendMessage("Update");
        Assert.Equal(videos + 1, HZVideoAd.shownCount);
        Assert.Equal(interstitials + 1, HZInterstitialAd.shownCount);
        Assert.False(Application.hasQuit);

        // The key is set for one Update only and then cleared, as a real key release lasts one
        // frame.
        Input.releasedKey = KeyCode.Escape;
        menu.gameObject.SendMessage("Update");
        Input.releasedKey = null;
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void MissingSoundKeysReadAsEnabled()
    {
        // The constructor cleared every key, so this shows that missing keys count as enabled.
        Assert.True(Sounds.SoundEnabled);
        Assert.True(Sounds.MusicEnabled);
    }

    [Fact]
    public void UISoundsPlaysTheNamedClip()
    {
        UISounds.PlaySound("food");

        Assert.Equal("food", AudioSource.lastPlayed.name);
    }

    [Fact]
    public void UISoundsPlaysNothingWithSoundOffAndThrowsOnUnknownName()
    {
        // This is checked while sound is still on.
        Assert.Throws<KeyNotFoundException>(() => UISounds.PlaySound("unknown"));

        Sounds.SoundEnabled = false;
        UISounds.PlaySound("food");
        UISounds.PlaySoundWithAudioSource("tree");
        Assert.Null(AudioSource.lastPlayed);
    }

    [Fact]
    public void UITweenPulsesAndResetsOnDisable()
    {
        var alpha = Example.Tween(UITween.Type.alpha);
        var size = Example.Tween(UITween.Type.size);
        alpha.gameObject.SendMessage("FixedUpdate");
        size.gameObject.SendMessage("FixedUpdate");
        // Worked example: one 0.1 s step at speed 2.5 gives an alpha of 0.1 × 2.5 = 0.25.
        Assert.Equal(0.25f, alpha.sprites[0].color.a, 4);
        // 112.5 is 12.5% wider than the 100 set in Example.Tween.
        Assert.Equal(112.5f, size.sprites[1].rectTransform.sizeDelta.x, 3);

        alpha.Enabled = size.Enabled = false;
        // Disabling puts back full alpha and the size set in Example.Tween.
        Assert.Equal(1, alpha.sprites[0].color.a);
        Assert.Equal(100, size.sprites[1].rectTransform.sizeDelta.x);
    }

    [Fact]
    public void DayCycleDrivesLightAmbientAndTintFromTheCurves()
    {
        // Start leaves the timer at 5 (see the next test). One 1 s step gives 6, which is 0.6 of
        // the 10 s day. Between the mid-day key and the end key this gives light 1→0 at 0.2 = 0.8,
        // ambient 1 − 0.8×0.2 = 0.84 and sky 1 − 0.9×0.2 = 0.82.
        Time.fixedDeltaTime = 1;
        var day = Example.Level();
        day.gameObject.SendMessage("FixedUpdate");

        Assert.Equal(6, day.dayTimer);
        Assert.Equal(0.8f, day.light.intensity, 4);
        Assert.Equal(0.84f, RenderSettings.ambientIntensity, 4);
        var tint = RenderSettings.skybox.GetColor("_Tint");
        Assert.Equal(0.82f, tint.r, 4);
        Assert.True(tint.g == tint.r && tint.b == tint.r);
    }

    [Fact]
    public void DayTimerWaitsOutsideGameAndWrapsKeepingOvershoot()
    {
        Time.fixedDeltaTime = 1;
        var day = Example.Level();
        // Game is a single lazily created object shared by every test; this test puts it back to
        // Game below.
        Game.Instance.state = Game.GameState.Menu;
        day.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(5, day.dayTimer);

        Game.Instance.state = Game.GameState.Game;
        // 9.5 + 1 = 10.5 passes dayLength 10 and wraps to 0.5, keeping the overshoot rather than
        // resetting to 0.
        day.dayTimer = 9.5f;
        day.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(0.5f, day.dayTimer);
    }

    [Fact]
    public void CharacterTurnsMovesByRootMotionAndDies()
    {
        var character = Example.Character();
        var rigidbody = character.GetComponent<Rigidbody>();

        // Atan2(1, 0) = π/2, so the expected turn is π/2 × 180 × 0.1 ≈ 28.27 degrees. Move reaches
        // 1 in one step because the stub's clamped deltaTime / dampTime factor reaches 1.
        character.Move(new Vector3(1, 0, 0), false, false);
        Assert.Equal(System.MathF.PI / 2 * 180 * 0.1f, character.transform.eulerAngles.y, 3);
        Assert.Equal(1, character.m_Animator.GetFloat("Move"), 4);

        rigidbody.velocity = new Vector3(0, -3, 0);
        character.m_Animator.deltaPosition = new Vector3(0.1f, 0, 0.2f);
        character.OnAnimatorMove();
        // x and z are the root motion divided by the 0.1 s frame (0.1 → 1, 0.2 → 2); the falling y
        // of −3 is kept.
        Assert.Equal("(1, -3, 2)", rigidbody.velocity.ToString());

        character.Kill();
        // Kill leaves only these three components: the Rigidbody, the collider, the NavMeshAgent
        // and the character script itself are removed.
        Assert.Equal(new[] { "Transform", "Animator", "SkinnedMeshRenderer" }, character.gameObject.GetComponents<Component>().Select(c => c.GetType().Name));
    }

    [Fact]
    public void MoveClampsLongInputAndHideStopsItUntilUnhide()
    {
        var character = Example.Character();
        Time.deltaTime = 0.05f;

        character.Hide();
        // While hidden, Move does not turn the character.
        character.Move(new Vector3(3, 0, 0), false, false);
        Assert.Equal(0, character.transform.eulerAngles.y);

        character.Unhide();
        character.Move(new Vector3(3, 0, 0), false, false);
        // An input of length 3 still aims at 1. Half of 1 after one 0.05 s step is what the stub's
        // Lerp gives with 0.1 s damping.
        Assert.Equal(0.5f, character.m_Animator.GetFloat("Move"), 4);
    }
}
