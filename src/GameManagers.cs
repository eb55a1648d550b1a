using UnityEngine;

public class GameManagers : MonoBehaviour
{
    public static GameManagers instance;

    private void Awake()
    {
        instance = this;
    }

    // Settings kept in PlayerPrefs: 1 for on, 0 for off, on by default.
    public int GetMusic()
    {
        return PlayerPrefs.GetInt("Music", 1);
    }

    public int GetSound()
    {
        return PlayerPrefs.GetInt("Sound", 1);
    }
}
