// Stand-in for Unity's built-in components and assets the scripts use: Animator, ParticleSystem,
// AudioSource (prints the clip's name: there is no sound device), renderers, Sprite, Material, textures.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
    }

    // Plays from Awake, and again whenever its object becomes active; alive while playing and looping
    // or within its duration.
    public class ParticleSystem : Component
    {
        public bool loop = true, playOnAwake = true;
        public float duration = 1;
        public bool isPlaying { get; private set; }
        float startTime;

        internal override void Enabled() { if (playOnAwake) Play(); }
        public void Play() { isPlaying = true; startTime = Time.time; }

        public void Stop(bool withChildren = true)
        {
            isPlaying = false;
            if (withChildren) foreach (var p in Children()) p.Stop();
        }

        public bool IsAlive(bool withChildren = true) =>
            isPlaying && (loop || Time.time - startTime < duration) || withChildren && Children().Any(p => p.IsAlive());

        IEnumerable<ParticleSystem> Children() => transform.children.Select(t => t.GetComponent<ParticleSystem>()).Where(p => p);
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {clip.name}");
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color;
        public Sprite sprite;
    }
}
