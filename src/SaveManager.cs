/*
 * PlayerData is the whole save. SaveManager reads it once in its constructor from the PlayerPrefs
 * key player, stored as Base64 of AES-encrypted System.Text.Json text. Every changing method
 * writes the whole object back at once. With no save, or one that cannot be decrypted, a new
 * PlayerData starts with level 1, vibrate 1 and weapon 1 unlocked.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class PlayerData
{
    public Dictionary<int, int> achievements = new Dictionary<int, int>();
    public int noAd;
    public FakeInt level = new FakeInt(1);
    public int mute;
    public int vibrate = 1;
    public string playername = string.Empty;
    /// <summary>
    /// FakeInt values are saved with both their key and mixed fields.
    /// </summary>
    public FakeInt challenge_highscore = new FakeInt(0);
    public List<FakeInt> challenge_weapons = new List<FakeInt>();
    public int challenge_weapon_clear;
    public int diamonds;
    public int coins;
    public List<int> weapons = new List<int>() { 1 };
}

/// <summary>
/// Keeps the player data in PlayerPrefs, encrypted. An unreadable save starts a new player.
/// </summary>
public class SaveManager
{
    public PlayerData playerData;
    private const string key = "PLAYER_DATA_KEY!";
    /// <summary>
    /// IncludeFields is needed because PlayerData and FakeInt use public fields, not properties;
    /// without it they would save as empty objects.
    /// </summary>
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public SaveManager()
    {
        // PlayerPrefs gives an empty string when the key was never set.
        string saved = PlayerPrefs.GetString("player");
        string json = saved.Length == 0 ? string.Empty : RijndaelDecrypt(saved, key);
        playerData = json.Length == 0 ? new PlayerData() : JsonSerializer.Deserialize<PlayerData>(json, options);
    }

    public void SaveData()
    {
        PlayerPrefs.SetString("player", RijndaelEncrypt(JsonSerializer.Serialize(playerData, options), key));
    }

    public void AddAchievementCount(int id)
    {
        // A new id reads as 0, so its first call stores 1.
        playerData.achievements.TryGetValue(id, out int count);
        playerData.achievements[id] = count + 1;
        SaveData();
    }

    public void SetWeaponUnlock(int id)
    {
        // A weapon already unlocked returns before saving, so OnUnlockWeapon fires once per
        // weapon.
        if (playerData.weapons.Contains(id))
        {
            return;
        }
        playerData.weapons.Add(id);
        SaveData();
        EventManager.TriggerEvent(EVENT_TYPE.OnUnlockWeapon, id);
    }

    public void ChangeDiamond(int count)
    {
        // A negative count subtracts; the total is not bounded here.
        playerData.diamonds += count;
        SaveData();
    }

    public void ChangeCoin(int count)
    {
        playerData.coins += count;
        SaveData();
    }

    /// <summary>
    /// AES with the 16-character key, as Base64 text.
    /// </summary>
    public static string RijndaelEncrypt(string text, string key)
    {
        using (Aes aes = Aes.Create())
        {
            // The key must encode to 16, 24 or 32 UTF-8 bytes, or setting it throws; 16 characters
            // give AES-128.
            aes.Key = Encoding.UTF8.GetBytes(key);
            return Convert.ToBase64String(aes.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
        }
    }

    /// <summary>
    /// Returns an empty string for unreadable text.
    /// </summary>
    public static string RijndaelDecrypt(string text, string key)
    {
        try
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                // Bad Base64 or wrong padding, as a wrong key usually gives, throws and is caught
                // below.
                return Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(text), PaddingMode.PKCS7));
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return string.Empty;
        }
    }
}
