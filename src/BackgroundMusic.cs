/*
 * Starts the assigned clip on Awake. Every frame it then stops the clip on game over or when the
 * music setting is 0, and restarts it when the setting is 1.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{

    AudioSource audioSource;
    [SerializeField]
    AudioClip background;

	void Awake ()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = background;

        audioSource.Play();
	}
	void Update ()
    {
		if (StatusUser.instance.gameOver || GameManagers.instance.GetMusic() == 0)
        {
            audioSource.Stop();
        }

        if ((GameManagers.instance.GetMusic() == 1) && (!audioSource.isPlaying) && !StatusUser.instance.gameOver)
        {
            audioSource.Play();
        }
	}
}
