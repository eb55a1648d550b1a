/*
 * Exposes a game-over flag; Awake publishes the last-woken instance statically.
 */
using UnityEngine;

public class StatusUser : MonoBehaviour
{
    public static StatusUser instance;
    public bool gameOver;

    private void Awake()
    {
        instance = this;
    }
}
