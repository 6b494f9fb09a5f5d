// Stand-in for the BepInEx mod loader: the plugin attribute, base class and logger.
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public sealed class BepInPlugin : Attribute
    {
        public readonly string GUID, Name;

        public BepInPlugin(string guid, string name, string version) => (GUID, Name) = (guid, name);
    }

    public sealed record PluginInfo(BepInPlugin Metadata, string Location);

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        public readonly PluginInfo Info;
        protected readonly ManualLogSource Logger;

        protected BaseUnityPlugin()
        {
            Info = new PluginInfo(GetType().GetCustomAttribute<BepInPlugin>(), GetType().Assembly.Location);
            Logger = new ManualLogSource(Info.Metadata.Name);
        }
    }
}

namespace BepInEx.Logging
{
    public sealed class ManualLogSource(string sourceName)
    {
        /// <summary>
        /// This stub writes messages straight to the console, unlike BepInEx, which passes them to
        /// its log listeners.
        /// </summary>
        public void LogError(object data) => Console.WriteLine($"[Error: {sourceName}] {data}");

        public void LogInfo(object data) => Console.WriteLine($"[Info: {sourceName}] {data}");
    }
}
