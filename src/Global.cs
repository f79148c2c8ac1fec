using System;
using UnityEngine;

public class Global
{
    public ConfigManager configManager;
    public SaveManager saveManager;
    public LangManager langManager;
    public SocialAndStats socialAndStats;
    public GameManager gameManager;
    public AudioManager audioManager;
    public AnotherAdManager adManager;

    /// <summary>
    /// Each manager is created after the ones its constructor reads.
    /// </summary>
    public void Init(ClientApp clientApp)
    {
        configManager = new ConfigManager();
        saveManager = new SaveManager();
        langManager = new LangManager();
        socialAndStats = new SocialAndStats();
        gameManager = new GameManager();
        TSingleton<PrefabPoolManager>.Singleton.Init();
        audioManager = new AudioManager();
        adManager = new AnotherAdManager(clientApp);
        new AchievementCollector();
    }

    /// <summary>
    /// Unix time in seconds, or in milliseconds when second is false.
    /// </summary>
    public long GetTimeStamp(bool second = true)
    {
        DateTimeOffset now = DateTimeOffset.UtcNow;
        return second ? now.ToUnixTimeSeconds() : now.ToUnixTimeMilliseconds();
    }

    public void ShowNotice(string text)
    {
        Debug.Log(text);
    }
}
