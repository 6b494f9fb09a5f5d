/*
 * Tests the Plugin against the stubs. Loaded builds a plugin and a jester, Frame steps the
 * jester's state, and Music reads the private music source of the jester's JesterMusic component
 * through Harmony's Traverse. The stubs report playback on the console.
 */
using HarmonyLib;
using JesterSong;
using UnityEngine;
using Xunit;

// One class: its tests share the patch and the song file, so they run one at a time.
public class JobTests
{
    static JesterAI Loaded()
    {
        // UnpatchAll with no id removes every patch, so a new plugin's patches don't stack on top
        // of earlier ones.
        new Harmony("tests").UnpatchAll();
        new GameObject("BepInEx manager").AddComponent<Plugin>();
        return new GameObject("Jester").AddComponent<JesterAI>();
    }

    static JesterAI Frame(JesterAI jester, int state)
    {
        jester.currentBehaviourStateIndex = state;
        jester.Update();
        return jester;
    }

    static AudioSource Music(JesterAI jester) =>
        Traverse.Create(jester.GetComponent<JesterMusic>()).Field<AudioSource>("music").Value;

    [Fact]
    public void OnlyAGoodSongPatches()
    {
        string song = AppContext.BaseDirectory + "jester-song.ogg";
        // The plugin first finds no song, then an empty one, and neither may add JesterMusic.
        File.Move(song, song + ".good");
        JesterAI missing = Frame(Loaded(), 1);
        File.Copy(AppContext.BaseDirectory + "empty.ogg", song);
        JesterAI empty = Frame(Loaded(), 1);
        // The good song goes back before any assert runs, so a failing assert can't leave the
        // empty file in its place.
        File.Move(song + ".good", song, true);
        Assert.Null(missing.GetComponent<JesterMusic>() ?? empty.GetComponent<JesterMusic>());
        Assert.Equal("theme", missing.farAudio.clip.name);

        // The theme that plays already gives way to the song.
        Loaded();
        // The state stays 1, so the stub's Update does nothing, yet the song must still start and
        // farAudio must stop.
        Assert.True(Music(Frame(missing, 1)).isPlaying);
        Assert.False(missing.farAudio.isPlaying);
    }

    [Fact]
    public void SongReplacesThemeAndScreamOnce()
    {
        JesterAI jester = Loaded();
        AudioSource far = jester.farAudio;
        (far.volume, far.rolloffMode) = (0.5f, AudioRolloffMode.Custom);
        AnimationCurve curve = new AnimationCurve();
        far.SetCustomCurve(AudioSourceCurveType.CustomRolloff, curve);
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        AudioSource music = Music(Frame(Frame(Frame(jester, 1), 1), 2));

        // One play of the song splits the log into two pieces, so neither the repeated frame nor
        // the scream state may start it again.
        Assert.Equal(2, log.ToString().Split("plays jester-song.ogg").Length);
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal((0.5f, AudioRolloffMode.Custom), (music.volume, music.rolloffMode));
        Assert.Same(curve, music.GetCustomCurve(AudioSourceCurveType.CustomRolloff));
        Assert.Same(far.clip, jester.creatureVoice.clip);
    }

    [Fact]
    public void SongStopsInOtherStatesOnDeathAndDestruction()
    {
        JesterAI jester = Frame(Loaded(), 2);
        Assert.False(Music(Frame(jester, 0)).isPlaying);
        Assert.True(Music(Frame(jester, 1)).isPlaying);
        jester.isEnemyDead = true;
        Assert.False(Music(Frame(jester, 1)).isPlaying);

        jester = Frame(Loaded(), 1);
        AudioSource music = Music(jester);
        // The stub's Destroy only sends OnDisable, so OnDisable is what must stop the music.
        GameObject.Destroy(jester.gameObject);
        Assert.False(music.isPlaying);
    }
}
