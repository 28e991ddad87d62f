// Stand-in for the Unity engine (host code, not the product): the components the game's scripts
// use. No audio, rendering or physics solver: they hold their values, and AudioSource, standing in
// for the sound device, records and prints what it is asked to play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>The last clip any source was asked to play.</summary>
        public static AudioClip lastPlayed;

        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Played(clip);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => Played(clip);

        private void Played(AudioClip played)
        {
            lastPlayed = played;
            Console.WriteLine($"  [sound] {gameObject.name} plays {played?.name}");
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezeRotationX = 1,
        FreezeRotationY = 2,
        FreezeRotationZ = 4
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        // Mass 1, over one fixed step.
        public void AddForce(Vector3 force) => velocity = velocity + force * Time.fixedDeltaTime;
    }

    public class CapsuleCollider : Component
    {
        public float height = 2;
        public Vector3 center;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>Root motion of the last frame, set by the host.</summary>
        public Vector3 deltaPosition;

        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;

        // Moves toward the value, reaching it after dampTime.
        public void SetFloat(string name, float value, float dampTime, float deltaTime) =>
            floats[name] = dampTime > 0 ? Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime) : value;
    }

    public class SkinnedMeshRenderer : Behaviour { }

    public class NavMeshAgent : Behaviour { }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;

        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public RectTransform rectTransform = new RectTransform();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
