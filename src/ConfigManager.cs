/*
 * Data classes for the JSON files in Resources/config. ConfigManager loads the achievement, audio
 * and weapon files with LitJson in its constructor and indexes weapons by id.
 */
using System.Collections.Generic;
using LitJson;

public class AchievementConfig
{
    public int id;
    public int type;
    public int fruit;
}

/// <summary>
/// Parallel arrays: entry i is id[i], file[i], volume[i].
/// </summary>
public class AudioConfig
{
    public int[] id;
    public string[] file;
    public float[] volume;
}

public class AudioConfigItem
{
    public int id;
    public string file;
    public float volume;
}

public class WeaponConfig
{
    public int id;
    public int type;
    public string image;
}

public class NameJson
{
    public string[] names;
}

/// <summary>
/// Reads the data files in Resources/config.
/// </summary>
public class ConfigManager
{
    public List<AchievementConfig> achievementConfigs;
    public AudioConfig audioConfig;
    public Dictionary<int, WeaponConfig> weaponConfigs = new Dictionary<int, WeaponConfig>();
    /// <summary>
    /// Not read from any file; it always starts at 25.
    /// </summary>
    public float interstitialDelay = 25;

    public ConfigManager()
    {
        // A missing config file makes LoadConfigString throw, so construction fails.
        achievementConfigs = JsonMapper.ToObject<List<AchievementConfig>>(ResourceHelper.LoadConfigString("achievement"));
        audioConfig = JsonMapper.ToObject<AudioConfig>(ResourceHelper.LoadConfigString("audio"));
        foreach (WeaponConfig weapon in JsonMapper.ToObject<List<WeaponConfig>>(ResourceHelper.LoadConfigString("weapon")))
        {
            // Dictionary.Add throws on a repeated id, so each id may appear only once in the
            // weapon file.
            weaponConfigs.Add(weapon.id, weapon);
        }
    }
}
