// The start: does the host's part that Unity does for the game's scene and no more. It creates the
// GameObjects with the game's components, fills their [SerializeField] fields as the scene would,
// sends Awake, Start and Update, and prints what each job did.
using System;
using System.Reflection;
using UnityEngine;

// Runs the jobs in sections that share one PlayerPrefs store and the static instance fields, so
// keys written by one section stay set for the sections after it. The settings object is woken
// first, because its Awake stores the GameManagers and StatusUser instances that later code
// reaches through the static fields. Each later section builds its objects, writes private
// serialized fields with Fill, sets PlayerPrefs keys before sending Awake, Start or Update, and
// then prints the fields and active states it reads back.
GameObject settings = new GameObject();
settings.AddComponent<GameManagers>();
settings.AddComponent<StatusUser>();
settings.SendMessage("Awake");

Console.WriteLine("== Achievements list");
// Two achievement ids are set to 1 before Awake, so that state is already in place when the
// manager wakes.
PlayerPrefs.SetInt(GPGSIds.achievement_beginner, 1);
PlayerPrefs.SetInt(GPGSIds.achievement_sniper, 1);
GameObject playHUD = new GameObject(), achieveHUD = new GameObject(), unlockPopup = new GameObject();
// The popup starts inactive, so the activeSelf printed after UnlockAchieve shows whether that call
// switched it on.
unlockPopup.SetActive(false);
GameObject achievements = new GameObject();
AchievementManager manager = achievements.AddComponent<AchievementManager>();
Fill(manager, "PlayHUD", playHUD);
Fill(manager, "AchieveHUD", achieveHUD);
Fill(manager, "UnlockPopup", unlockPopup);
// icon already has its length after AddComponent and before Awake; every slot gets its own Sprite,
// so the later check Icon == icon[1] compares real objects rather than two nulls.
for (int i = 0; i < manager.icon.Length; i++)
{
    manager.icon[i] = new Sprite();
}
achievements.SendMessage("Awake");
Console.WriteLine($"Beginner and Sniper unlocked: unlocked {manager.unlock}, in id_sort order:");
foreach (int id in manager.id_sort)
{
    // Ids count from 1, so id - 1 indexes names and descri; an id of 0 would throw
    // IndexOutOfRangeException.
    Console.WriteLine($"  {id,2} {manager.names[id - 1]} ({manager.descri[id - 1]})");
}

Console.WriteLine("== Achievements screen");
manager.ShowAchie();
Console.WriteLine($"ShowAchie: play HUD {playHUD.activeSelf}, achievements HUD {achieveHUD.activeSelf}");
manager.HideAchie();
Console.WriteLine($"HideAchie: play HUD {playHUD.activeSelf}, achievements HUD {achieveHUD.activeSelf}");

Console.WriteLine("== Unlock popup");
manager.UnlockAchieve(1, GPGSIds.achievement_archer);
Console.WriteLine($"popup shown {unlockPopup.activeSelf}, unlocking {manager.unlocking}: {manager.Names} - {manager.Descrip}, icon {manager.Icon == manager.icon[1]}");
manager.CheckAchievement();
Console.WriteLine($"then unlocked {manager.unlock}, id_sort {string.Join(" ", manager.id_sort)}");
// GetFields on the static class returns its public const fields, and GetValue(null) reads them
// because they are static; every id except winofgun is set to 1.
foreach (FieldInfo id in typeof(GPGSIds).GetFields())
{
    if (id.Name != "achievement_winofgun")
    {
        PlayerPrefs.SetInt((string)id.GetValue(null), 1);
    }
}
manager.CheckAchievement();
// HasKey tells whether the winofgun key was written at all, whatever its value.
Console.WriteLine($"all nine unlocked: unlocked {manager.unlock}, id_sort {string.Join(" ", manager.id_sort)}, Winner of Game granted {PlayerPrefs.HasKey(GPGSIds.achievement_winofgun)}");

Console.WriteLine("== Background music");
GameObject musicObject = new GameObject();
AudioSource music = musicObject.AddComponent<AudioSource>();
Fill(musicObject.AddComponent<BackgroundMusic>(), "background", new AudioClip());
musicObject.SendMessage("Awake");
Console.WriteLine($"after Awake: playing {music.isPlaying}");
// Each Update is sent right after the Music key changes, so every printed isPlaying reflects that
// one change.
PlayerPrefs.SetInt("Music", 0);
musicObject.SendMessage("Update");
Console.WriteLine($"music off: playing {music.isPlaying}");
PlayerPrefs.SetInt("Music", 1);
musicObject.SendMessage("Update");
Console.WriteLine($"music on: playing {music.isPlaying}");
// This works only because of the Awake sent at the start; until then StatusUser.instance is null
// and this line would throw.
StatusUser.instance.gameOver = true;
musicObject.SendMessage("Update");
Console.WriteLine($"game over: playing {music.isPlaying}");

Console.WriteLine("== Explosion sound");
foreach (int sound in new[] { 1, 0 })
{
    PlayerPrefs.SetInt("Sound", sound);
    GameObject boom = new GameObject();
    AudioSource source = boom.AddComponent<AudioSource>();
    source.clip = new AudioClip();
    boom.AddComponent<BoomAudio>();
    boom.SendMessage("Start");
    boom.SendMessage("Update");
    Console.Write($"sound {sound}: first Update playing {source.isPlaying}");
    // Stop stands for the clip ending, so the next Update shows whether the component starts it
    // again.
    source.Stop();
    boom.SendMessage("Update");
    Console.WriteLine($", after it ended the next Update playing {source.isPlaying}");
}

Console.WriteLine("== Background scale");
Camera camera = new GameObject().AddComponent<Camera>();
camera.orthographicSize = 5f;
Camera.main = camera;
Screen.width = 1080;
Screen.height = 1920;
GameObject background = new GameObject();
background.AddComponent<SpriteRenderer>().bounds.size = new Vector3(10.24f, 7.68f, 0f);
background.AddComponent<BackgroundScale>();
background.SendMessage("Start");
Vector3 scale = background.transform.localScale;
Console.WriteLine($"screen {Screen.width}x{Screen.height}, sprite 10.24x7.68, camera size 5: scale x {scale.x:0.###}, y {scale.y:0.###}");

Console.WriteLine("== No-ads purchase");
GameObject store = new GameObject();
IAPManager iap = store.AddComponent<IAPManager>();
store.SendMessage("Awake");
// This first call comes before Start, while the store is not set up; the second call comes after
// Start.
iap.BuyNoAds();
store.SendMessage("Start");
iap.BuyNoAds();
Console.WriteLine($"AdFree set: {PlayerPrefs.HasKey("AdFree")}");

// GetField returns null for a misspelled or non-private name, and SetValue on that null then
// throws NullReferenceException.
static void Fill(Component component, string field, object value)
{
    component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
}
