/*
 * Checks each job against fixed PlayerPrefs and scene setups, with helpers that build objects the
 * way Program does. Achievements fills the three HUD fields and wakes the manager. WithAudio wakes
 * a settings object first and adds an AudioSource that holds a clip. Log captures what one action
 * writes to the console. PlayerPrefs is cleared for every test, but Camera.main, the Screen size
 * and IAPManager's static store are not, so each test sets the ones it needs.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// PlayerPrefs and the instance fields are static: the tests stand in one class, so they run one at a time.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so DeleteAll runs before each one, and keys such
    /// as Music or AdFree written by one test never reach the next.
    /// </summary>
    public JobTests() => PlayerPrefs.DeleteAll();

    static void Fill(Component component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    /// <summary>
    /// Null defaults leave unused HUD fields null; Fill still succeeds, because SetValue accepts
    /// null for a reference field.
    /// </summary>
    static AchievementManager Achievements(GameObject playHUD = null, GameObject achieveHUD = null, GameObject popup = null)
    {
        GameObject gameObject = new GameObject();
        AchievementManager manager = gameObject.AddComponent<AchievementManager>();
        Fill(manager, "PlayHUD", playHUD);
        Fill(manager, "AchieveHUD", achieveHUD);
        Fill(manager, "UnlockPopup", popup);
        gameObject.SendMessage("Awake");
        return manager;
    }

    static GameObject WithAudio<T>() where T : Component, new()
    {
        GameObject settings = new GameObject();
        settings.AddComponent<GameManagers>();
        settings.AddComponent<StatusUser>();
        settings.SendMessage("Awake");
        GameObject gameObject = new GameObject();
        gameObject.AddComponent<AudioSource>().clip = new AudioClip();
        gameObject.AddComponent<T>();
        return gameObject;
    }

    /// <summary>
    /// Console.Out is swapped for a StringWriter while action runs and then put back, so assertions
    /// can match log lines with Contains.
    /// </summary>
    static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        action();
        Console.SetOut(console);
        return log.ToString();
    }

    [Fact]
    public void AwakeListsUnlockedAchievementsFirst()
    {
        // Archer is id 2 and Sniper is id 8. The test expects the unlocked ids first in ascending
        // order, then the rest: 2, 8, 1, 3, 4, 5, 6, 7, 9, 10, with unlock at 2.
        PlayerPrefs.SetInt(GPGSIds.achievement_archer, 1);
        PlayerPrefs.SetInt(GPGSIds.achievement_sniper, 1);

        AchievementManager manager = Achievements();

        Assert.Equal("Unlock all", manager.descri[9]);
        Assert.Equal(new[] { 2, 8, 1, 3, 4, 5, 6, 7, 9, 10 }, manager.id_sort);
        Assert.Equal(2, manager.unlock);
        Assert.False(PlayerPrefs.HasKey(GPGSIds.achievement_winofgun));
    }

    [Fact]
    public void NineUnlockedGrantWinnerOfGame()
    {
        // Nine of the ten keys are set; the test expects the check to write the tenth one itself
        // and to count all ten as unlocked.
        foreach (FieldInfo id in typeof(GPGSIds).GetFields())
        {
            if (id.Name != "achievement_winofgun")
            {
                PlayerPrefs.SetInt((string)id.GetValue(null), 1);
            }
        }

        AchievementManager manager = Achievements();

        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, manager.id_sort);
        Assert.Equal(10, manager.unlock);
        Assert.True(PlayerPrefs.HasKey(GPGSIds.achievement_winofgun));
    }

    [Fact]
    public void ShowAndHideAchievementsSwitchTheHuds()
    {
        GameObject playHUD = new GameObject(), achieveHUD = new GameObject();
        AchievementManager manager = Achievements(playHUD, achieveHUD);

        manager.ShowAchie();
        Assert.True(!playHUD.activeSelf && achieveHUD.activeSelf);
        manager.HideAchie();
        Assert.True(playHUD.activeSelf && !achieveHUD.activeSelf);
    }

    [Fact]
    public void UnlockAchieveStoresItAndShowsThePopup()
    {
        GameObject popup = new GameObject();
        popup.SetActive(false);
        // Only the popup is passed, so PlayHUD and AchieveHUD stay null.
        AchievementManager manager = Achievements(popup: popup);
        manager.icon[3] = new Sprite();

        // The index given here is zero-based: index 3 is the id 4 that id_sort[0] is expected to
        // hold, and icon[3] is the sprite expected as Icon.
        manager.UnlockAchieve(3, GPGSIds.achievement_student_of_gun);

        Assert.Equal("Student of gun", manager.Names);
        Assert.Equal("Score 50/80%", manager.Descrip);
        Assert.Same(manager.icon[3], manager.Icon);
        Assert.True(manager.unlocking && popup.activeSelf);
        manager.CheckAchievement();
        Assert.Equal(4, manager.id_sort[0]);
    }

    [Fact]
    public void BackgroundMusicFollowsTheSettingAndGameOver()
    {
        GameObject gameObject = WithAudio<BackgroundMusic>();
        AudioSource source = gameObject.GetComponent<AudioSource>();
        // The field gets the same clip the AudioSource holds.
        Fill(gameObject.GetComponent<BackgroundMusic>(), "background", source.clip);

        gameObject.SendMessage("Awake");
        Assert.True(source.isPlaying);
        PlayerPrefs.SetInt("Music", 0);
        gameObject.SendMessage("Update");
        Assert.False(source.isPlaying);
        PlayerPrefs.SetInt("Music", 1);
        gameObject.SendMessage("Update");
        Assert.True(source.isPlaying);
        StatusUser.instance.gameOver = true;
        gameObject.SendMessage("Update");
        Assert.False(source.isPlaying);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void BoomAudioPlaysOnceWhenSoundIsOn(int sound, bool plays)
    {
        PlayerPrefs.SetInt("Sound", sound);
        GameObject gameObject = WithAudio<BoomAudio>();
        AudioSource source = gameObject.GetComponent<AudioSource>();

        gameObject.SendMessage("Start");
        gameObject.SendMessage("Update");
        Assert.Equal(plays, source.isPlaying);
        // Stop stands for the clip ending; whatever the Sound setting, the next Update must not
        // start the clip again.
        source.Stop();
        gameObject.SendMessage("Update");
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void BackgroundScaleFillsTheCameraView()
    {
        Camera.main = new GameObject().AddComponent<Camera>();
        Camera.main.orthographicSize = 5f;
        Screen.width = 1080;
        Screen.height = 1920;
        GameObject background = new GameObject();
        background.AddComponent<SpriteRenderer>().bounds.size = new Vector3(4f, 2f, 0f);
        background.AddComponent<BackgroundScale>();

        background.SendMessage("Start");

        // Expected x is the view width over the sprite width: the view is 2 × 5 = 10 units high,
        // so it is 10 × 1080 / 1920 = 5.625 units wide, and 5.625 / 4 = 1.40625. Expected y is the
        // view height over the sprite height: 10 / 2 = 5.
        Assert.Equal(10f * 1080 / 1920 / 4f, background.transform.localScale.x, 4);
        Assert.Equal(5f, background.transform.localScale.y, 4);
    }

    [Fact]
    public void BuyNoAdsEndsUnpaid()
    {
        // m_StoreController is static and keeps its value after earlier tests; setting it to null
        // returns IAPManager to the not-initialized state that the first assertion checks.
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        GameObject gameObject = new GameObject();
        IAPManager iap = gameObject.AddComponent<IAPManager>();

        Assert.Contains("BuyProductID FAIL. Not initialized.", Log(iap.BuyNoAds));
        Assert.Contains("OnInitialized: PASS", Log(() => gameObject.SendMessage("Start")));
        // The store set up during Start answers every InitiatePurchase with OnPurchaseFailed, so
        // this purchase never reaches ProcessPurchase, and AdFree stays unset.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'no_ads_buy0.99'", Log(iap.BuyNoAds));
        Assert.False(PlayerPrefs.HasKey("AdFree"));
    }

    [Fact]
    public void ProcessPurchaseGrantsOnlyTheNoAdsProduct()
    {
        IAPManager iap = new GameObject().AddComponent<IAPManager>();

        // Purchase arguments are built straight from a product id, so ProcessPurchase is called
        // directly, without going through the store.
        PurchaseEventArgs Bought(string id) => new PurchaseEventArgs(new Product(new ProductDefinition(id)));

        Assert.Contains("FAIL. Unrecognized product: 'coins'", Log(() => iap.ProcessPurchase(Bought("coins"))));
        Assert.False(PlayerPrefs.HasKey("AdFree"));
        iap.ProcessPurchase(Bought(IAPManager.PRODUCT_NO_ADS));
        Assert.Equal(1, PlayerPrefs.GetInt("AdFree"));
    }
}
