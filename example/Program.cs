// Example program: does the engine's part on the stand-ins (registers resources, builds what a scene
// would hold, sends the engine's messages, presses buttons and keys) and prints what the game did.
using System;
using System.Linq;
using Heyzap;
using Survival;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>What the Unity project keeps in Resources/: the two prefabs and blank placeholder clips.</summary>
    public static void RegisterResources()
    {
        var uiSounds = new GameObject("UISounds");
        // The reference to this object's own AudioSource survives MusicPlayer.Instance and other
        // Instantiate calls, because Instantiate points such fields at the copy's components.
        uiSounds.AddComponent<UISounds>().audioSource = uiSounds.AddComponent<AudioSource>();
        Resources.Register("UISounds", uiSounds);

        var music = new GameObject("MusicPlayer");
        var source = music.AddComponent<AudioSource>();
        // MusicPlayer.Instance instantiates this prefab, so the copy's MusicPlayer.audioSource is
        // remapped to the copy's looping source, not to this template.
        source.clip = new AudioClip { name = "music" };
        source.loop = true;
        music.AddComponent<MusicPlayer>().audioSource = source;
        Resources.Register("MusicPlayer", music);

        // The tests show that UISounds plays these clips by name ("food" plays a clip named food)
        // and that a name missing here throws KeyNotFoundException.
        foreach (var clip in new[] { "click", "attack", "food", "bag", "inventory", "paper", "tree", "mining" })
            Resources.Register("Sounds/" + clip, new AudioClip { name = clip });
    }

    public static MainMenu Menu()
    {
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        // The four buttons must be in place before the Awake and Start messages, since Start shows
        // or hides them by the saved flags.
        menu.soundButtonOn = new GameObject("SoundOn");
        menu.soundButtonOff = new GameObject("SoundOff");
        menu.musicButtonOn = new GameObject("MusicOn");
        menu.musicButtonOff = new GameObject("MusicOff");
        menu.gameObject.SendMessage("Awake");
        menu.gameObject.SendMessage("Start");
        return menu;
    }

    /// <summary>A 10 s day whose light, ambient and sky curves peak at mid-day.</summary>
    public static level Level()
    {
        var day = new GameObject("Level").AddComponent<level>();
        day.light = day.gameObject.AddComponent<Light>();
        day.lightCurve = new AnimationCurve();
        day.ambientCurve = new AnimationCurve();
        day.skyRedCurve = new AnimationCurve();
        // Keys at the start, mid-day and end of the day. Light rises 0→1→0, ambient 0.2→1→0.2 and
        // the sky red 0.1→1→0.1.
        foreach (var (time, light, ambient, sky) in new[] { (0f, 0f, 0.2f, 0.1f), (0.5f, 1f, 1f, 1f), (1f, 0f, 0.2f, 0.1f) })
        {
            day.lightCurve.AddKey(time, light);
            day.ambientCurve.AddKey(time, ambient);
            day.skyRedCurve.AddKey(time, sky);
        }
        // Each call gives the scene a fresh skybox, whose "_Tint" colour the cycle sets.
        RenderSettings.skybox = new Material();
        day.dayLength = 10;
        day.gameObject.SendMessage("Start");
        return day;
    }

    public static UITween Tween(UITween.Type type)
    {
        var tween = new GameObject("Tween").AddComponent<UITween>();
        tween.type = type;
        tween.speed = 2.5f;
        tween.sprites = new[] { new Image(), new Image() };
        tween.sprites[0].rectTransform.sizeDelta = new Vector2(40, 40);
        tween.sprites[1].rectTransform.sizeDelta = new Vector2(100, 50);
        tween.gameObject.SendMessage("Start");
        tween.Enabled = true;
        return tween;
    }

    public static ThirdPersonCharacter Character()
    {
        var body = new GameObject("Character");
        body.AddComponent<Rigidbody>();
        body.AddComponent<CapsuleCollider>();
        body.AddComponent<NavMeshAgent>();
        var character = body.AddComponent<ThirdPersonCharacter>();
        character.m_Animator = body.AddComponent<Animator>();
        character.skin = body.AddComponent<SkinnedMeshRenderer>();
        body.SendMessage("Awake");
        body.SendMessage("Start");
        return character;
    }

    public static void Main()
    {
        RegisterResources();

        // PlayerPrefs are kept in a temp file, so these flags may come from a previous run.
        // Missing keys read as enabled.
        Console.WriteLine($"-- Main menu; saved flags: sound {Sounds.SoundEnabled}, music {Sounds.MusicEnabled}");
        var menu = Menu();
        var music = MusicPlayer.Instance.audioSource;
        Func<GameObject, GameObject, string> shown = (on, off) => on.activeSelf ? on.name : off.activeSelf ? off.name : "none";
        // GetInt's default 0 means no value was saved. The buttons save 1 for on and −1 for off.
        Func<string> state = () => $"shown {shown(menu.soundButtonOn, menu.soundButtonOff)}, {shown(menu.musicButtonOn, menu.musicButtonOff)}; " +
            $"saved sound {PlayerPrefs.GetInt("SoundEnabled", 0)}, music {PlayerPrefs.GetInt("MusicEnabled", 0)}; music playing {music.isPlaying}, volume {music.volume}";
        Console.WriteLine("after Start: " + state());
        Time.deltaTime = 0.5f;
        // 23 updates of 0.5 s cover 11.5 s of open menu. The ad counts are static, so a change
        // across one Update shows that an ad was shown in that frame.
        for (int frame = 0; frame <= 22; frame++)
        {
            int shownBefore = HZVideoAd.shownCount + HZInterstitialAd.shownCount;
            menu.gameObject.SendMessage("Update");
            if (HZVideoAd.shownCount + HZInterstitialAd.shownCount != shownBefore)
                Console.WriteLine($"frame {frame}, menu open {frame * Time.deltaTime} s: ads shown: video {HZVideoAd.shownCount}, interstitial {HZInterstitialAd.shownCount}");
        }

        Action<string, Action> press = (button, handler) =>
        {
            // Clearing the last clip first lets "none" mean that the handler played nothing.
            AudioSource.lastPlayed = null;
            handler();
            Console.WriteLine($"pressed {button}: sound played {AudioSource.lastPlayed?.name ?? "none"}; {state()}");
        };
        // Two presses of whichever button is shown turn sound off and back on (or on and off),
        // ending on the flag it started with. The three music presses end on the opposite flag.
        for (int i = 0; i < 2; i++)
            if (menu.soundButtonOn.activeSelf) press("SoundOn", menu.OnSoundOnButton);
            else press("SoundOff", menu.OnSoundOffButton);
        for (int i = 0; i < 3; i++)
            if (menu.musicButtonOn.activeSelf) press("MusicOn", menu.OnMusicOnButton);
            else press("MusicOff", menu.OnMusicOffButton);
        press("Play", menu.OnPlayButton);
        // A release lasts one Update, so the key is cleared right after.
        Input.releasedKey = KeyCode.Escape;
        menu.gameObject.SendMessage("Update");
        Input.releasedKey = null;
        Console.WriteLine($"level loaded: {Application.loadedLevelName}; after Escape, application quit: {Application.hasQuit}");

        Console.WriteLine("-- UISounds");
        // Whether these play depends on the sound flag, which the two presses above left as it was
        // at the start.
        UISounds.PlaySound("food");
        UISounds.PlaySoundWithAudioSource("tree");

        Console.WriteLine("-- Day-night cycle");
        // With 1.5 s steps the timer moves only while Game.Instance.state is Game. Past dayLength
        // it wraps and keeps the overshoot.
        Time.fixedDeltaTime = 1.5f;
        var day = Level();
        for (int step = 0; step < 5; step++)
        {
            day.gameObject.SendMessage("FixedUpdate");
            var tint = RenderSettings.skybox.GetColor("_Tint");
            Console.WriteLine($"timer {day.dayTimer}: light {day.light.intensity:0.##}, ambient {RenderSettings.ambientIntensity:0.##}, tint {tint.r:0.##} {tint.g:0.##} {tint.b:0.##}");
        }

        Console.WriteLine("-- UITween");
        Time.fixedDeltaTime = 0.2f;
        foreach (var type in new[] { UITween.Type.alpha, UITween.Type.size })
        {
            var tween = Tween(type);
            // Alpha tweens print each image's alpha and size tweens print width × height.
            Func<string> images = () => string.Join(" ", tween.sprites.Select(s => type == UITween.Type.alpha ? $"{s.color.a:0.##}" : $"{s.rectTransform.sizeDelta.x}x{s.rectTransform.sizeDelta.y}"));
            for (int step = 0; step < 4; step++)
            {
                tween.gameObject.SendMessage("FixedUpdate");
                Console.WriteLine($"{type} step {step}: {images()}");
            }
            // Disabling puts back full alpha, or the 40×40 and 100×50 sizes set in Tween.
            tween.Enabled = false;
            Console.WriteLine($"{type} disabled: {images()}");
        }

        Console.WriteLine("-- ThirdPersonCharacter");
        Time.deltaTime = 0.02f;
        var character = Character();
        var rigidbody = character.GetComponent<Rigidbody>();
        Action<string, Vector3> move = (what, input) =>
        {
            character.Move(input, false, false);
            Console.WriteLine($"{what}: facing {character.transform.eulerAngles.y:0.##} degrees, animator Move {character.m_Animator.GetFloat("Move"):0.###}");
        };
        move("Move to the side", new Vector3(1, 0, 0));
        move("Move behind", new Vector3(0, 0, -1));
        // This sets a falling speed so that the print shows the vertical velocity kept while root
        // motion drives x and z.
        rigidbody.velocity = new Vector3(0, -3, 0);
        character.m_Animator.deltaPosition = new Vector3(0, 0, 0.04f);
        // By the rule the tests show (root motion divided by deltaTime), 0.04 over 0.02 s should
        // give a z velocity of 2 with y still −3.
        character.OnAnimatorMove();
        Console.WriteLine($"OnAnimatorMove, delta {character.m_Animator.deltaPosition}: velocity {rigidbody.velocity}");
        character.Hide();
        // While hidden, Move does not turn the character, so the facing printed here should stay
        // as it was.
        move("Hidden, Move to the side", new Vector3(1, 0, 0));
        character.Unhide();
        Console.WriteLine($"Unhidden: animator enabled {character.m_Animator.enabled}, skin enabled {character.skin.enabled}");
        character.Kill();
        // Kill removes the physics, collider, agent and character components, leaving Transform,
        // Animator and SkinnedMeshRenderer.
        Console.WriteLine("Killed, components left: " + string.Join(", ", character.gameObject.GetComponents<Component>().Select(c => c.GetType().Name)));
    }
}
