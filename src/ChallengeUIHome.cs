using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeUIHome : ChallengeUIBase
{
    public Text team;
    public Text timer;
    public Transform weaponRoot;
    public List<Image> weaponImages = new List<Image>();
    public List<Vector3> weaponPos = new List<Vector3>();

    void Update()
    {
        ShowTimer();
    }

    /// <summary>
    /// The time left in the round: rounds end at Thursday 00:00 for Sunday to Wednesday and at
    /// Sunday 00:00 for Thursday to Saturday.
    /// </summary>
    public void ShowTimer()
    {
        DateTime now = DateTime.Now;
        int day = (int)now.DayOfWeek;
        DateTime finish = now.Date.AddDays(day <= 3 ? 4 - day : 7 - day);
        TimeSpan left = finish - now;
        timer.text = string.Format("{0}d {1:00}:{2:00}:{3:00}", left.Days, left.Hours, left.Minutes, left.Seconds);
    }

    /// <summary>
    /// A player with no challenge weapons gets the two that every rival starts with. Each weapon
    /// gets an image in weaponImages and its resting position in weaponPos.
    /// </summary>
    public void CheckNeedCreateWeapons()
    {
        PlayerData data = TSingleton<Global>.Singleton.saveManager.playerData;
        if (data.challenge_weapons.Count == 0)
        {
            data.challenge_weapons.Add(new FakeInt(1));
            data.challenge_weapons.Add(new FakeInt(5));
            TSingleton<Global>.Singleton.saveManager.SaveData();
        }
        for (int i = 0; i < data.challenge_weapons.Count; ++i)
        {
            if (i == weaponImages.Count)
            {
                GameObject go = new GameObject("weapon" + i);
                go.transform.SetParent(weaponRoot);
                weaponImages.Add(go.AddComponent<Image>());
                weaponPos.Add(weaponRoot.position + new Vector3(i * 150, 0));
            }
            weaponImages[i].sprite = ResourceHelper.LoadSprite(TSingleton<Global>.Singleton.configManager.weaponConfigs[data.challenge_weapons[i].GetValue()].image);
        }
    }

    public void OnDefeat()
    {
        uiManager.toptenManager.OnDefeated();
    }
}
