/*
 * Tests achievement counting, ad gating, audio toggles, the prefab pool and the cheat toolkit
 * against the test scene. Each test begins with TestScene.Start, so no counters, prefs or
 * listeners carry over from another test. Time moves only through MonoBehaviour.RunFrame and
 * RunSeconds. TestScene.Capture reads the console so the test can see which branch ran.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SystemsTests
{
    /// <summary>
    /// The range is inclusive, so for 42 to 52 it checks 52 - 42 + 1 = 11 ids.
    /// </summary>
    static void AssertCounts(Dictionary<int, int> achievements, int first, int last, int count)
    {
        Assert.All(Enumerable.Range(first, last - first + 1), id => Assert.Equal(count, achievements[id]));
    }

    [Fact]
    public void AchievementsCountTheirRuns()
    {
        TestScene.Start();
        Dictionary<int, int> achievements = TestScene.Global.saveManager.playerData.achievements;
        Knife knife = new GameObject("knife").AddComponent<Knife>();
        Fruit fruit = new GameObject("fruit").AddComponent<Fruit>();
        fruit.type = 3;
        for (int i = 0; i < 4; i++)
        {
            knife.Cut(fruit);
        }
        // Four cuts of a type 3 fruit raise id 3 to 4 and leave id 2 at 0, so the per-type counter
        // follows the fruit's type.
        Assert.Equal(4, achievements[3]);
        Assert.Equal(0, achievements[2]);
        AssertCounts(achievements, 42, 52, 4);
        // The OnKnifeEnd after four cuts leaves id 20 at 0, while the one after a fifth cut sets
        // ids 20 to 28 to 1.
        EventManager.TriggerEvent(EVENT_TYPE.OnKnifeEnd, knife);
        Assert.Equal(0, achievements[20]);
        knife.Cut(fruit);
        EventManager.TriggerEvent(EVENT_TYPE.OnKnifeEnd, knife);
        AssertCounts(achievements, 20, 28, 1);
        Assert.Equal(0, achievements[29]);
        EventManager.TriggerEvent(EVENT_TYPE.OnGameFinishLevel);
        AssertCounts(achievements, 29, 41, 1);
        EventManager.TriggerEvent(EVENT_TYPE.OnJuiceGet, 2);
        AssertCounts(achievements, 53, 58, 1);
        // A repeated unlock of the same weapon still counts, raising ids 15 to 19 to 2.
        TestScene.Global.saveManager.SetWeaponUnlock(3);
        TestScene.Global.saveManager.SetWeaponUnlock(3);
        AssertCounts(achievements, 15, 19, 2);
        // A fresh SaveManager sees id 58 at 1, so the counters reached storage without the test
        // calling SaveData.
        Assert.Equal(1, new SaveManager().playerData.achievements[58]);
    }

    [Fact]
    public void RewardedAdRewardsAndAvailabilityIsShown()
    {
        TestScene.Start();
        AnotherAdManager ads = TestScene.Global.adManager;
        int rewards = 0;
        EventManager.StartListening(EVENT_TYPE.OnRewardAdFinish, pram => rewards++);
        GameObject adButton = new GameObject("adButton");
        Button button = adButton.AddComponent<Button>();
        button.interactable = false;
        Image image = adButton.AddComponent<Image>();
        adButton.AddComponent<WeaponADBtnState>();
        // The button starts non-interactable, and one frame of WeaponADBtnState must enable it
        // with the cyan sprite while an ad is available.
        MonoBehaviour.RunFrame();
        Assert.True(button.interactable);
        Assert.Equal("sprite/btn_cyan", image.sprite.name);

        Assert.True(ads.CheckAdAvailable());
        ads.ShowRewardedAd("test");
        Assert.Equal(1, rewards);
        MonoBehaviour.RunFrame();
        Assert.False(button.interactable);
        Assert.Equal("sprite/btn_gary", image.sprite.name);
        // The two refusals log different messages: first no ready video, then no network once
        // reachability is set to NotReachable.
        Assert.Contains("The video is not ready yet", TestScene.Capture(() => Assert.False(ads.CheckAdAvailable())));
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Contains("No network connection", TestScene.Capture(() => Assert.False(ads.CheckAdAvailable())));
    }

    [Fact]
    public void InterstitialPassesOnlyItsGates()
    {
        TestScene.Start();
        PlayerData data = TestScene.Global.saveManager.playerData;
        string Show(bool noProbabily = false) => TestScene.Capture(() => TestScene.Global.adManager.ShowInterstitialAd("test", noProbabily));
        // At the starting level the ad is refused. At level 3 it shows once and is refused
        // straight after. It passes with noProbabily, and passes without it once 25.1 seconds have
        // run.
        Assert.Contains("Not Ready", Show());
        data.level.SetValue(3);
        Assert.Contains("currentActivity.ShowInterstitialAd()", Show());
        Assert.Contains("Not Ready", Show());
        Assert.Contains("Pass", Show(true));
        MonoBehaviour.RunSeconds(25.1f);
        Assert.Contains("Pass", Show());
        // Both noAd and a VIP panel switch stop the call before its Checking step, even with
        // noProbabily set.
        data.noAd = 1;
        Assert.DoesNotContain("Checking", Show(true));
        data.noAd = 0;
        new GameObject("panels").AddComponent<UIPanelSwitch>().isVip = true;
        Assert.DoesNotContain("Checking", Show(true));
    }

    [Fact]
    public void AudioTogglesAreSavedAndSoundsPlay()
    {
        TestScene.Start();
        AudioManager audio = TestScene.Global.audioManager;
        audio.ToggleMute();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, new SaveManager().playerData.mute);
        audio.ToggleMute();
        Assert.Equal(1, AudioListener.volume);

        AudioSource bgm = audio.PlaySFX(AUDIO_SFX.BGM, true);
        Assert.True(bgm.isPlaying && bgm.loop);
        Assert.Equal(0.5f, bgm.volume);
        Assert.Equal("audio/bgm", bgm.clip.name);
        audio.PauseLoopAudio(AUDIO_SFX.BGM);
        Assert.False(bgm.isPlaying);
        audio.ResumeLoopAudio(AUDIO_SFX.BGM);
        Assert.True(bgm.isPlaying);
        Assert.Null(audio.PlaySFX((AUDIO_SFX)99));

        // Vibrate logs a light impact while vibration is on, and after ToggleVibrate stores 0 it
        // logs nothing.
        Assert.Contains("LightImpact", TestScene.Capture(() => audio.Vibrate(VIBRATE_TYPE.LIGHT)));
        audio.ToggleVibrate();
        Assert.Equal(0, new SaveManager().playerData.vibrate);
        Assert.Empty(TestScene.Capture(() => audio.Vibrate(VIBRATE_TYPE.LIGHT)));
    }

    [Fact]
    public void PoolReusesDespawnedObjectsByKeyAndClears()
    {
        TestScene.Start();
        PrefabPoolManager pools = TSingleton<PrefabPoolManager>.Singleton;
        GameObject star = pools.SpawnObject("ui/star", PREFAB_TYPE.SPRITE);
        Assert.True(star.activeSelf);
        star.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0.5f);
        // Despawn keeps the object alive but inactive and resets its SpriteRenderer colour to
        // white. A later spawn under the key "ui_star" hands back that same object. ClearObject
        // destroys it and empties the sprite pool.
        pools.DespawnObject(star, PREFAB_TYPE.SPRITE);
        Assert.True(star);
        Assert.False(star.activeSelf);
        Assert.Equal(Color.white, star.GetComponent<SpriteRenderer>().color);
        Assert.Same(star, pools.SpawnObject("ui_star", PREFAB_TYPE.SPRITE));
        pools.ClearObject();
        Assert.False(star);
        Assert.Empty(pools.GetPoolByType(PREFAB_TYPE.SPRITE));
    }

    [Fact]
    public void CheatRestoreButtonAndTouchSequenceUnlockWeapons()
    {
        TestScene.Start();
        CheatToolkit cheat = new GameObject("cheat").AddComponent<CheatToolkit>();
        Button restore = TestScene.Child<Button>(cheat.transform, "RestoreButton");
        MonoBehaviour.RunFrame();
        restore.onClick.Invoke();
        Assert.Equal(80, TestScene.Global.saveManager.playerData.weapons.Count);

        TestScene.Start();
        // The second setup adds a Main Camera and leaves RestoreButton unclicked, so only the
        // touch sequence can unlock.
        new GameObject("Main Camera").AddComponent<Camera>();
        cheat = new GameObject("cheat").AddComponent<CheatToolkit>();
        TestScene.Child<Button>(cheat.transform, "RestoreButton");
        Vector2[] quadrants = { new Vector2(100, 1800), new Vector2(1000, 1800), new Vector2(1000, 100), new Vector2(100, 100) };
        // Taps quadrants 1, 3, 1, 3, 4, 2, 4, 2, and the weapon list must stay at one entry before
        // each tap, so nothing unlocks before the eighth tap ends.
        foreach (int quadrant in new[] { 1, 3, 1, 3, 4, 2, 4, 2 })
        {
            Assert.Single(TestScene.Global.saveManager.playerData.weapons);
            // A tap lasts several frames.
            foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Ended })
            {
                Input.touches = new[] { new Touch { position = quadrants[quadrant - 1], phase = phase } };
                MonoBehaviour.RunFrame();
            }
        }
        // Input is static and TestScene.Reset does not clear it, so the touches are emptied here.
        Input.touches = new Touch[0];
        Assert.Equal(80, TestScene.Global.saveManager.playerData.weapons.Count);
    }
}
