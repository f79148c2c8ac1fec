/*
 * Starts the app on a reset test scene and checks what it loads and keeps: managers filled from
 * the data, a high score that survives an encrypted save and reload, and a new player when the
 * saved strings cannot be read. Parallel runs are off for the assembly because these tests share
 * one static singleton, prefs store and event table.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void ClientAppSetsUpGlobalFromTheData()
    {
        TestScene.Start();
        Global global = TestScene.Global;
        Assert.Equal(58, global.saveManager.playerData.achievements.Count);
        Assert.Equal(1, global.saveManager.playerData.achievements[15]);
        Assert.Equal("TEAM ", global.langManager.GetTranslation("clg_main3"));
        Assert.Equal(4, global.audioManager.configs.Count);
        Assert.Equal(12, global.configManager.weaponConfigs.Count);
    }

    [Fact]
    public void FakeIntSurvivesTheEncryptedSave()
    {
        TestScene.Start();
        TestScene.Global.saveManager.playerData.challenge_highscore.SetMax(1234);
        // SetMax keeps the larger value, so 12 after 1234 leaves 1234.
        TestScene.Global.saveManager.playerData.challenge_highscore.SetMax(12);
        TestScene.Global.saveManager.SaveData();
        Assert.DoesNotContain("1234", PlayerPrefs.GetString("player"));
        // A fresh SaveManager loads from prefs, so this reads back what was stored rather than the
        // live object.
        Assert.Equal(1234, new SaveManager().playerData.challenge_highscore.GetValue());
    }

    [Fact]
    public void UnreadableSaveStartsANewPlayer()
    {
        TestScene.Reset();
        PlayerPrefs.SetString("player", "not a save");
        PlayerPrefs.SetString("topten", "not a save");
        ChallengeUIManager ui = TestScene.Open(false);
        Assert.Equal(1, TestScene.Global.saveManager.playerData.level.GetValue());
        Assert.Equal(15, ui.toptenManager.players.Count);
    }
}
