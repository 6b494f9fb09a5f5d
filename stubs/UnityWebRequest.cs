// Stand-in for Unity's web requests: reads the Ogg Vorbis file that a file URI names with NVorbis.
using NVorbis;

namespace UnityEngine.Networking;

public sealed class UnityWebRequest(string uri) : IDisposable
{
    public enum Result { Success, ConnectionError }

    public Result result;
    public string error;
    internal AudioClip clip;

    /// <summary>
    /// This stub reads the file at once and returns the request itself, while Unity returns an
    /// asynchronous operation that finishes later.
    /// </summary>
    public UnityWebRequest SendWebRequest()
    {
        try
        {
            string path = new Uri(uri).LocalPath;
            using VorbisReader reader = new VorbisReader(path);
            clip = AudioClip.Create(Path.GetFileName(path), (int)reader.TotalSamples, reader.Channels, reader.SampleRate, false);
        }
        catch (Exception e)
        {
            result = Result.ConnectionError;
            error = e.Message;
        }
        return this;
    }

    public void Dispose()
    {
    }
}

public static class UnityWebRequestMultimedia
{
    public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => new UnityWebRequest(uri);
}

public static class DownloadHandlerAudioClip
{
    public static AudioClip GetContent(UnityWebRequest request) => request.clip;
}
