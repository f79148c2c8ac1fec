/*
 * Tracks achievement progress in the save data by listening to game events and turning each into
 * count increments. The constructor registers five handlers and, when the saved achievement table
 * is empty, seeds it with every configured id at 0 and gives type 2 entries one count at once.
 * Each handler calls Counting with a fixed starting id. Counting increments that id and walks
 * forward through the following entries of the same config type. Fruit cuts also count one
 * matching type 1 entry first.
 */
using UnityEngine;
using UnityEngine.Events;

public class AchievementCollector {
    /// <summary>
    /// Each of these fields is the first id of a run of same-type config entries that Counting
    /// walks from.
    /// </summary>
    private int startHitFiveId = 20;
    private int startHitFruitSumId = 42;
    private int startLevelClearId = 29;
    private int startJuiceCountId = 53;
    private int startWeaponCountId = 15;

    public AchievementCollector() {
        EventManager.StartListening(EVENT_TYPE.OnFruitCut, OnFruitCut);
        EventManager.StartListening(EVENT_TYPE.OnKnifeEnd, OnKnifeEnd);
        EventManager.StartListening(EVENT_TYPE.OnJuiceGet, OnJuiceGet);
        EventManager.StartListening(EVENT_TYPE.OnGameFinishLevel, OnGameFinishLevel);
        EventManager.StartListening(EVENT_TYPE.OnUnlockWeapon, OnWeaponCount);
        // 初次进入游戏，初始化成就字典
        if (TSingleton<Global>.Singleton.saveManager.playerData.achievements.Count == 0) {
            for (int i = 0; i < TSingleton<Global>.Singleton.configManager.achievementConfigs.Count; i++) {
                TSingleton<Global>.Singleton.saveManager.playerData.achievements.Add(TSingleton<Global>.Singleton.configManager.achievementConfigs[i].id, 0);
                if (TSingleton<Global>.Singleton.configManager.achievementConfigs[i].type == 2) {
                    TSingleton<Global>.Singleton.saveManager.AddAchievementCount(TSingleton<Global>.Singleton.configManager.achievementConfigs[i].id);
                }
            }
        }
    }
    //武器成就
    public void OnWeaponCount(object pram) {
        Counting(startWeaponCountId);
    }
    //水果成就
    private void OnFruitCut(object pram) {
        Fruit fruit = (Fruit)pram;
        int fruitId = (int)fruit.type;
        // The search starts at the first config entry and stops at the first entry whose type
        // isn't 1, so only a leading run of type 1 entries is checked. At most one matching fruit
        // entry is counted per cut.
        for (int i = 0; i < TSingleton<Global>.Singleton.configManager.achievementConfigs.Count; i++) {
            if (TSingleton<Global>.Singleton.configManager.achievementConfigs[i].type != 1) {
                break;
            }
            if (fruitId == TSingleton<Global>.Singleton.configManager.achievementConfigs[i].fruit) {
                TSingleton<Global>.Singleton.saveManager.AddAchievementCount(TSingleton<Global>.Singleton.configManager.achievementConfigs[i].id);
                break;
            }
        }
        Counting(startHitFruitSumId);
    }
    //刀连击成就
    private void OnKnifeEnd(object pram) {
        Knife knife = (Knife)pram;
        int knifeCombo = knife.GetCombo();
        // A combo of 5 or more adds one count per knife end, however long the combo is.
        if (knifeCombo >= 5) {
            //HitFive
            Counting(startHitFiveId);
        }
    }
    //汁成就
    private void OnJuiceGet(object pram) {
        int num = (int)pram;
        Counting(startJuiceCountId);
    }
    //过关成就
    private void OnGameFinishLevel(object pram) {
        Counting(startLevelClearId);
    }

    /// <summary>
    /// Adds one count to id and to each following id while its type matches the entry before it.
    /// This assumes an entry's config index is its id - 1 and that id is at least 1.
    /// </summary>
    private void Counting(int id) {

        while (true) {
            // Stops past the last achievement; the last one has no next entry to compare.
            if (id > TSingleton<Global>.Singleton.saveManager.playerData.achievements.Count) {
                return;
            }
            // Worked example: if entries 20, 21 and 22 share a type and 23 differs, Counting(20)
            // counts 20 and 21 through this branch. At 22 it compares entry 22 with entry 23,
            // takes the else branch, counts 22 and returns.
            if (id < TSingleton<Global>.Singleton.saveManager.playerData.achievements.Count && TSingleton<Global>.Singleton.configManager.achievementConfigs[id - 1].type == TSingleton<Global>.Singleton.configManager.achievementConfigs[id].type) {
                TSingleton<Global>.Singleton.saveManager.AddAchievementCount(id);
                id++;
                continue;
            }
            else {
                TSingleton<Global>.Singleton.saveManager.AddAchievementCount(id);
                return;
            }
        }

    }
}
