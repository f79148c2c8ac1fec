using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void ClientAppSetsUpGlobalFromTheData()
    {
        TestScene.Reset();
        new GameObject("ClientApp").AddComponent<ClientApp>();
        Global global = TSingleton<Global>.Singleton;
        Assert.Equal(58, global.saveManager.playerData.achievements.Count);
        Assert.Equal("TEAM ", global.langManager.GetTranslation("clg_main3"));
        Assert.Equal(4, global.audioManager.configs.Count);
        Assert.Equal(1, global.saveManager.playerData.achievements[15]);
    }
}
