/*
 * Loads jester-song.ogg from the plugin's folder at startup, and patches JesterAI.Update only
 * after the clip loads with samples. The Prefix attaches a JesterMusic component to a living
 * Jester in behaviour state 1 or 2. It then stops the sound tied to the previous state and swaps
 * the theme and scream clips for a silent clip. The Postfix receives that component through
 * Harmony's __state and switches the song on or off.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace JesterSong
{
    [BepInPlugin("jester.song.playback", "Tunak Tunak Tun Jester", "1.0.0")]
    public sealed class Plugin : BaseUnityPlugin
    {
        internal static AudioClip Song { get; private set; }
        internal static AudioClip Silence { get; private set; }

        void Awake()
        {
            string songPath = Path.Combine(Path.GetDirectoryName(Info.Location), "jester-song.ogg");
            // UnityWebRequest takes a URI, so the file path is first turned into a file URI.
            StartCoroutine(LoadSong(new System.Uri(songPath).AbsoluteUri));
        }

        IEnumerator LoadSong(string uri)
        {
            using (UnityWebRequest request = UnityWebRequestMultimedia.GetAudioClip(uri, AudioType.OGGVORBIS))
            {
                yield return request.SendWebRequest();

                if (request.result != UnityWebRequest.Result.Success)
                {
                    Logger.LogError("Could not load the Jester song: " + request.error);
                    yield break;
                }

                Song = DownloadHandlerAudioClip.GetContent(request);
            }

            // Every failure path returns before the patch is applied, so the game runs without it.
            if (Song == null || Song.samples == 0)
            {
                Logger.LogError("The Jester song is empty.");
                yield break;
            }

            // 1024 mono samples at 48000 Hz last about 21 ms.
            Silence = AudioClip.Create("Tunak Tunak Tun Jester silence", 1024, 1, 48000, false);

            new Harmony(Info.Metadata.GUID)
                .CreateClassProcessor(typeof(JesterUpdate))
                .Patch();

            Logger.LogInfo("Tunak Tunak Tun Jester is ready.");
        }
    }

    [HarmonyPatch(typeof(JesterAI), "Update")]
    static class JesterUpdate
    {
        static void Prefix(JesterAI __instance, int ___previousState, out JesterMusic __state)
        {
            __state = __instance.GetComponent<JesterMusic>();

            // A Jester gets the component once, because later frames find the existing component
            // and skip this block.
            if (__state == null && !__instance.isEnemyDead && __instance.farAudio != null
                && (__instance.currentBehaviourStateIndex == 1 || __instance.currentBehaviourStateIndex == 2))
            {
                __state = __instance.gameObject.AddComponent<JesterMusic>();
                __state.Initialize(__instance.farAudio);

                if (___previousState == 1)
                    __instance.farAudio.Stop();
                else if (___previousState == 2 && __instance.creatureVoice != null)
                    __instance.creatureVoice.Stop();

                __instance.popGoesTheWeaselTheme = Plugin.Silence;
                __instance.screamingSFX = Plugin.Silence;
            }
        }

        static void Postfix(JesterAI __instance, int ___previousState, JesterMusic __state)
        {
            // previousState is read after the original Update has run, so the song plays while
            // that field is 1 or 2 and the Jester is alive.
            if (__state != null)
                __state.SetPlaying(!__instance.isEnemyDead && (___previousState == 1 || ___previousState == 2));
        }
    }
}
