// The host's part: the mod loader adds the plugin, the game runs a Jester a frame an argument.
using JesterSong;
using UnityEngine;

new GameObject("BepInEx manager").AddComponent<Plugin>();
JesterAI jester = new GameObject("Jester").AddComponent<JesterAI>();

foreach (string arg in args)
{
    Console.WriteLine("frame: " + arg);
    if (arg == "gone")
    {
        GameObject.Destroy(jester.gameObject);
        break;
    }
    if (arg == "dead")
        jester.isEnemyDead = true;
    else
        jester.currentBehaviourStateIndex = int.Parse(arg);
    jester.Update();
}
