/*
 * Plays its AudioSource once, on the first frame that sound is on and the source is idle.
 */
using UnityEngine;

public class BoomAudio : MonoBehaviour
{
    AudioSource audioSource;
    bool play;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        play = false;
    }

    void Update()
    {
        if (GameManagers.instance.GetSound() == 1 && !audioSource.isPlaying && !play)
        {
            play = true;
            audioSource.Play();
        }
    }
}
