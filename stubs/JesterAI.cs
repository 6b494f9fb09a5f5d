// Stand-in for the game's Jester.
using UnityEngine;

public class JesterAI : MonoBehaviour
{
    public bool isEnemyDead;
    public int currentBehaviourStateIndex;
    public AudioSource farAudio, creatureVoice;
    public AudioClip popGoesTheWeaselTheme = AudioClip.Create("theme", 9000, 1, 9000, false);
    public AudioClip screamingSFX = AudioClip.Create("scream", 9000, 1, 9000, false);
    int previousState;

    void Awake()
    {
        farAudio = gameObject.AddComponent<AudioSource>();
        creatureVoice = gameObject.AddComponent<AudioSource>();
    }

    // A state's sound starts on the frame that enters it.
    public void Update()
    {
        if (currentBehaviourStateIndex == previousState)
            return;
        previousState = currentBehaviourStateIndex;
        if (previousState == 0)
            farAudio.Stop();
        else if (previousState == 1)
        {
            farAudio.clip = popGoesTheWeaselTheme;
            farAudio.Play();
        }
        else
        {
            creatureVoice.clip = screamingSFX;
            creatureVoice.Play();
        }
    }
}
