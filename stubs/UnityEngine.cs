// Stand-in for the Unity engine. It makes no sound: Play and Stop print a line.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Here Destroy takes only a GameObject and sends OnDisable at once, unlike Unity, which takes
    /// any Object, destroys it at the end of the frame and also calls OnDestroy.
    /// </summary>
    public static void Destroy(Object obj) => ((GameObject)obj).components.ForEach(c => c.Send("OnDisable"));
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name) => this.name = name;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        component.Send("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Only non-public methods get the message here, while Unity calls public ones too.
    /// </summary>
    internal void Send(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class MonoBehaviour : Component
{
    // Requests are done when sent, so a coroutine runs through at once.
    public void StartCoroutine(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
        }
    }
}

public sealed class AudioClip : Object
{
    public int samples;

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
        new AudioClip { name = name, samples = lengthSamples };
}

public sealed class AnimationCurve
{
}

public enum AudioRolloffMode { Logarithmic, Custom }

public enum AudioSourceCurveType { CustomRolloff }

public enum AudioType { OGGVORBIS }

public sealed class AudioSource : Component
{
    public AudioClip clip;
    public bool playOnAwake, loop, spatialize, isPlaying;
    public Object outputAudioMixerGroup;
    public float volume, spatialBlend, dopplerLevel, spread, minDistance, maxDistance;
    public int priority;
    public AudioRolloffMode rolloffMode;
    AnimationCurve rolloff;

    public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) => rolloff = curve;

    public AnimationCurve GetCustomCurve(AudioSourceCurveType type) => rolloff;

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine($"{gameObject.name} plays {clip.name}: {clip.samples} samples, loop {loop}");
    }

    public void Stop()
    {
        isPlaying = false;
        Console.WriteLine($"{gameObject.name} stops {clip?.name}");
    }
}
