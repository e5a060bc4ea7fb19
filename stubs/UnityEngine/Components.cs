// Stand-in for the Unity engine (not Unity's code): the components the scripts use. There is no
// sound, rendering or physics here: audio logs what it would play, a wheel's pose is its transform's.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// Here isPlaying stays true after Play until Stop is called; in Unity it turns false once
        /// the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Debug.Log("Audio " + name + ": " + clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { Debug.Log("Audio " + name + ": " + oneShot); }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> m_Triggers = new HashSet<string>();
        public void SetTrigger(string name) { m_Triggers.Add(name); }
    }

    public class Rigidbody : Component
    {
        public float drag;
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here isPlaying never turns false again; in Unity a system that does not loop stops
        /// playing when it finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
        public bool raycastTarget = true;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Dropdown : Behaviour
    {
        public int value;
    }
}
