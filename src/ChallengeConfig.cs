/*
 * Holds the tuning values for the challenge leaderboard and its reward table as static state
 * shared by the other challenge classes. InitWeapons sorts the weapon ids from the weapon config
 * into pools by type, and the generated opponents draw their weapons from these pools. GetPrize
 * and GetPrizeType map a 0-based rank to a prize amount and to whether that prize is paid in
 * diamonds, using the same rank bands. LoadNames fills the name list used for the opponents.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ChallengeConfig
{
    /// <summary>
    /// When true, CheckNeedAddScore simulates exactly one hour on every check, however much time
    /// has passed.
    /// </summary>
    public static bool testMode = false;
    /// <summary>
    /// Base points per weapon. Start scores and the threshold for gaining a weapon are this value
    /// times the weapon count.
    /// </summary>
    public static int singleWeaponScore = 10;
    /// <summary>
    /// Inclusive bounds on how many opponents AddScoreForOneHour updates in one hour. The maximum
    /// must stay at or below 14, because opponents are drawn without repeats from 14 slots.
    /// </summary>
    public static int scoreUpdateMinPlayer = 1;
    public static int scoreUpdateMaxPlayer = 5;
    /// <summary>
    /// UpdateScore pulls every score toward this value. A score of 600 with a roll of 0.03 becomes
    /// 500 + (int)(100 / 1.03) = 597, and a score of 100 becomes 500 + (int)(-400 / 1.03) = 112.
    /// </summary>
    public static int scoreLimit = 500;
    public static float scorePotential = 0.05f;
    /// <summary>
    /// prize and diamond are parallel arrays indexed by rank band: 0, 1 and 2 for the top three, 3
    /// for ranks 4–10 and 4 for ranks 11–15. ChallengeUIPrize reads both at indices 0–4.
    /// </summary>
    public static int[] prize = { 80, 30, 20, 200, 100 };
    public static bool[] diamond = { true, true, true, false, false };
    /// <summary>
    /// The four pools below are filled once by InitWeapons, keyed by weapon config type.
    /// </summary>
    public static List<int> normalWeapons = new List<int>();
    public static List<int> rareWeapons = new List<int>();
    public static List<int> legendWeapons = new List<int>();
    public static List<int> otherWeapons = new List<int>();

    /// <summary>
    /// CreateNameIndex needs at least 14 entries here to pick 14 distinct names.
    /// </summary>
    public static NameJson names;

    public static void InitWeapons()
    {
        // A non-empty normal pool marks the pools as already built, so the repeated call from each
        // Awake adds nothing.
        if (normalWeapons.Count > 0) return;
        foreach (var item in TSingleton<Global>.Singleton.configManager.weaponConfigs)
        {
            if (item.Value.type == 1)
            {
                // Ids 1 and 5 are type 1 but kept out of the normal pool. GetStartWeapons adds
                // them directly, so a draw from normalWeapons never returns them.
                if (item.Key != 1 && item.Key != 5)
                {
                    normalWeapons.Add(item.Key);
                }
            }
            else if (item.Value.type == 2)
            {
                rareWeapons.Add(item.Key);
            }
            else if (item.Value.type == 3)
            {
                legendWeapons.Add(item.Key);
            }
            else
            {
                // Every type other than 1, 2 and 3 lands here.
                otherWeapons.Add(item.Key);
            }
        }
    }

    /// <summary>
    /// Rank index 0, 1 and 2 each have their own prize, 3 to 9 get prize[3], and 10 to 14 get
    /// prize[4]. Anything outside these ranges returns 0.
    /// </summary>
    public static int GetPrize(int index) {
        if (index == 0) {
            return prize[0];
        } else if (index == 1) {
            return prize[1];
        } else  if (index == 2) {
            return prize[2];
        } else if (index > 2 && index < 10) {
            return prize[3];
        } else if (index > 9 && index < 15) {
            return prize[4];
        }
        return 0;
    }

    /// <summary>
    /// Uses the same bands as GetPrize. True means the prize is paid in diamonds, false means
    /// coins, and a rank outside 0–14 gives false.
    /// </summary>
    public static bool GetPrizeType(int index) {
        if (index == 0) {
            return diamond[0];
        } else if (index == 1) {
            return diamond[1];
        } else  if (index == 2) {
            return diamond[2];
        } else if (index > 2 && index < 10) {
            return diamond[3];
        } else if (index > 9 && index < 15) {
            return diamond[4];
        }
        return false;
    }

    /// <summary>
    /// Replaces names on every call. ChallengeToptenManager.Awake calls this before any opponent is
    /// created.
    /// </summary>
    public static void LoadNames()
    {
        string json = ResourceHelper.LoadConfigString("names");
        names = JsonMapper.ToObject<NameJson>(json);
    }
}
