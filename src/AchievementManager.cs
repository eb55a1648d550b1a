/*
 * Tracks ten achievements, each counted as unlocked when its PlayerPrefs key exists, and turns
 * that state into a display order and a count. Awake registers the first instance as the shared
 * instance, fills the name and description arrays, and builds the order through CheckAchievement.
 * UnlockAchieve saves a key, then copies the matching name, description and icon into properties
 * before it shows the unlock popup. ShowAchie and HideAchie swap which of the play HUD and the
 * achievement HUD is visible.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.UI;

public class AchievementManager : MonoBehaviour {
    /// <summary>
    /// Set by the first instance's Awake; later instances leave it pointing at the first one.
    /// </summary>
    public static AchievementManager instance;
    [SerializeField]
    GameObject PlayHUD;
    [SerializeField]
    GameObject AchieveHUD;
    [SerializeField]
    GameObject UnlockPopup;

    [HideInInspector]
    public string[] names;
    [HideInInspector]
    public string[] descri;
    public Sprite[] icon = new Sprite[10];

    /// <summary>
    /// id_sort holds the one-based achievement numbers 1 to 10 in display order, unlocked ones
    /// first; unlock counts how many are unlocked.
    /// </summary>
    [HideInInspector]
    public int[] id_sort;
    [HideInInspector]
    public int unlock;
    public Material material;
    /// <summary>
    /// Set true by UnlockAchieve; nothing in this class sets it back to false.
    /// </summary>
    public bool unlocking;

    [HideInInspector]
    public string Names { get; set; }
    [HideInInspector]
    public string Descrip { get; set; }
    [HideInInspector]
    public Sprite Icon { get; set; }

    private void Awake()
    {
        if (AchievementManager.instance == null)
        {
            AchievementManager.instance = this;
        }
        names = new string[10] {"Beginner", "Archer", "Amateur", "Student of gun", "Runner", "Hitman", "Running Archer", "Sniper", "Running Gunner", "Winner of Game"};
        descri = new string[10] {"Reach 100m", "100% hits", "Reach 200m", "Score 50/80%", "Reach 400m", "Shot 300/90%", "Reach 800m", "Shot 500/100%", "Reach 1000m", "Unlock all"};

        // Builds id_sort and unlock from the saved keys at startup.
        CheckAchievement();
    }

    public void CheckAchievement()
    {
        // Both are rebuilt from scratch on every call, so calling it again after an unlock
        // refreshes the order and the count.
        id_sort = new int[10];
        unlock = 0;
        int sort = 0;

        //Unlock Achievement
        if (PlayerPrefs.HasKey(GPGSIds.achievement_beginner))
        {
            id_sort[sort] = 1;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_archer))
        {
            id_sort[sort] = 2;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_amateur))
        {
            id_sort[sort] = 3;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_student_of_gun))
        {
            id_sort[sort] = 4;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_runner))
        {
            id_sort[sort] = 5;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_hitman))
        {
            id_sort[sort] = 6;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_running_archer))
        {
            id_sort[sort] = 7;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_sniper))
        {
            id_sort[sort] = 8;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_runninggunner))
        {
            id_sort[sort] = 9;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }
        // When all nine earlier keys exist, the final achievement's key is written here, so the
        // check just below counts it as unlocked too.
        if (unlock >= 9)
        {
            PlayerPrefs.SetInt(GPGSIds.achievement_winofgun, 1);
        }
        if (PlayerPrefs.HasKey(GPGSIds.achievement_winofgun))
        {
            id_sort[sort] = 10;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
            unlock += 1;
        }

        //Hide Achievement
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_beginner))
        {
            id_sort[sort] = 1;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_archer))
        {
            id_sort[sort] = 2;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_amateur))
        {
            id_sort[sort] = 3;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_student_of_gun))
        {
            id_sort[sort] = 4;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_runner))
        {
            id_sort[sort] = 5;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_hitman))
        {
            id_sort[sort] = 6;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_running_archer))
        {
            id_sort[sort] = 7;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_sniper))
        {
            id_sort[sort] = 8;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_runninggunner))
        {
            id_sort[sort] = 9;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        if (!PlayerPrefs.HasKey(GPGSIds.achievement_winofgun))
        {
            id_sort[sort] = 10;
            if (sort < id_sort.Length)
            {
                sort += 1;
            }
        }
        // Each number is added in exactly one of the two passes, so sort reaches 10; the log marks
        // any other outcome.
        if (sort != id_sort.Length)
        {
            Debug.Log("Error of Achievement Counter");
        }
    }
	/// <summary>
	/// Shows the achievement screen and hides the play HUD; HideAchie does the reverse.
	/// </summary>
	public void ShowAchie()
	{
		PlayHUD.SetActive (false);
		AchieveHUD.SetActive (true);
	}
	public void HideAchie()
	{
		PlayHUD.SetActive (true);
		AchieveHUD.SetActive (false);
	}

    public void UnlockAchieve(int id, string achievementKey)
    {
        // Persists the unlock as a saved key. id_sort and unlock keep their old values until
        // CheckAchievement runs again.
        PlayerPrefs.SetInt(achievementKey, 1);     
        // id is a zero-based index into names, descri and icon, while id_sort uses one-based
        // numbers. Any value outside 0 to 9 throws here, because names always has ten entries.
        Names = names[id];
        Descrip = descri[id];
        Icon = icon[id];
        unlocking = true;
        // The popup is activated only after Names, Descrip and Icon are set, so they already
        // describe this achievement when it opens.
        UnlockPopup.SetActive(true);
    }
}
