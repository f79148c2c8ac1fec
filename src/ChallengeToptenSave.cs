/*
 * Stores the challenge top-ten model in PlayerPrefs under "topten" as Rijndael-encrypted JSON. The
 * constructor loads it at once, and SaveData writes it back. Saving uses JsonUtility and loading
 * uses LitJson. CheckIsExpired decides whether the loaded record is out of date.
 */
using UnityEngine;
using System;
using LitJson;
public class ChallengeToptenSave
{
    public ChallengeToptenSaveModel json;
    private const string key = "YOUR_16_CHAR_KEY";
    private ChallengeToptenManager toptenManager;
    public ChallengeToptenSave(ChallengeToptenManager toptenManager)
    {//构造
        this.toptenManager = toptenManager;
        LoadData();
    }
    public void SaveData()
    {
        string jsonString = JsonUtility.ToJson(json);
        string jsonBytes = SaveManager.RijndaelEncrypt(jsonString, key);
        PlayerPrefs.SetString("topten", jsonBytes);
    }
    private void LoadData()
    {
        string jsonString = PlayerPrefs.GetString("topten");
        // Nothing stored yet skips decryption, so jsonBytes stays empty and json stays null.
        string jsonBytes = jsonString.Length == 0 ? string.Empty : SaveManager.RijndaelDecrypt(jsonString, key);
        json = null;
        // Lets LitJson fill long fields in the model from numbers it reads as int.
        JsonMapper.RegisterImporter<int, long>(value =>
        {
            return value;
        });
        try
        {
            if (jsonBytes != string.Empty)
            {
                json = JsonMapper.ToObject<ChallengeToptenSaveModel>(jsonBytes);
            }
            
        }
        catch(Exception e)
        {
            // A parse failure is only logged, which leaves json null.
            Debug.Log(e);
        }
    }
    
    public bool CheckIsExpired()
    {
        DayOfWeek day = DateTime.Now.DayOfWeek;
        // Expired after more than 168 hours since lastupdate, or when type is out of step with the
        // weekday. Type 1 is valid Sunday–Wednesday and type 2 is valid Thursday–Saturday, so a
        // type 1 record is expired on a Friday.
        if ((TSingleton<Global>.Singleton.GetTimeStamp(true) - json.lastupdate) / 3600 > 24 * 7
            || (json.type == 2 && day <= DayOfWeek.Wednesday) || (json.type == 1 && day > DayOfWeek.Wednesday))
        {
            return true;
        }
        return false;
    }
}
