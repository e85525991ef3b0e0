/*
 * Loops a sound while active and lets it end on its own when stopped.
 */
using UnityEngine;

public class CheatTick : MonoBehaviour
{
    [SerializeField]
    AudioSource source;

    public void Play()
    {
        source.loop = true;
        if (!source.isPlaying)
        {
            source.Play();
        }
    }

    // 止める
    public void Stop()
    {
        if (source.isPlaying)
        {
            // Playback is not cut off here. Turning loop off lets the current pass finish before
            // the source goes quiet.
            source.loop = false;
        }
    }
}
