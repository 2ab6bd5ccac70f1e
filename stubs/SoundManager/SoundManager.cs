// Working replacement for the SoundManager audio asset, written from the game's calls. The game's
// sounds are not in the project, so each clip is a silent placeholder of a fixed short length;
// every clip that starts prints a line "sound NAME".
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    const float clipLength = 0.5f;
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    static SoundManager pool;
    readonly List<AudioSource> sources = new List<AudioSource>();
    readonly List<AudioSource> delayed = new List<AudioSource>();

    public static AudioClip Load(string name)
    {
        if (!clips.TryGetValue(name, out AudioClip clip)) clips[name] = clip = new AudioClip(name, clipLength);
        return clip;
    }

    static SoundManager Pool
    {
        get
        {
            if (!pool) pool = new GameObject("~SoundManager").AddComponent<SoundManager>();
            return pool;
        }
    }

    /// <summary>Plays the clip on a free pooled source, after the delay, and returns that source.</summary>
    public static AudioSource PlaySFX(AudioClip clip, bool loop = false, float delay = 0f, float volume = 1f)
    {
        SoundManager p = Pool;
        AudioSource source = p.sources.Find(s => !s.isPlaying && !p.delayed.Contains(s));
        if (source == null)
        {
            source = p.gameObject.AddComponent<AudioSource>();
            p.sources.Add(source);
        }
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        if (delay > 0f) p.delayed.Add(source);
        Begin(source, delay);
        return source;
    }

    public static AudioSource PlaySFXLoop(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.loop = true;
        Begin(source, 0f);
        return source;
    }

    public static AudioSource PlaySFXLoop(GameObject gameObject, AudioClip clip)
    {
        AudioSource source = gameObject.GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
        return PlaySFXLoop(source, clip);
    }

    public static void StopSFXObject(AudioSource source) { source.Stop(); }

    public static void StopSFXObject(GameObject gameObject)
    {
        foreach (AudioSource source in gameObject.GetComponents<AudioSource>()) source.Stop();
    }

    static void Begin(AudioSource source, float delay)
    {
        source.PlayDelayed(delay);
        if (delay <= 0f) System.Console.WriteLine("sound " + source.clip.name);
    }

    void Update()
    {
        foreach (AudioSource source in delayed.ToArray())
            if (source.isPlaying)
            {
                delayed.Remove(source);
                System.Console.WriteLine("sound " + source.clip.name);
            }
    }
}
