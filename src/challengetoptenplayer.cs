/*
 * Models one leaderboard entry, either a generated opponent or the local player. A new opponent
 * gets weapons by rank tier. UpdateScore then moves its score each simulated hour and adds a
 * weapon once the score passes a weapon-based threshold. CreateJsonStr and InitFromStr turn an
 * entry into the string "name|w1,w2,…|score|b|more" and back.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChallengeToptenPlayer {

    public string name;
    public List<int> weapons = new List<int>();
    public FakeInt score;
    /// <summary>
    /// Drawn from 0.5–1 in CreateNewPlayer. It widens the start-score range and raises the
    /// threshold for gaining a weapon.
    /// </summary>
    public float b;
    /// <summary>
    /// Set only for tier slots 8 and up, whose start score is drawn above the base instead of below
    /// it.
    /// </summary>
    public bool more;

    /// <summary>
    /// SaveTopten skips entries with this set.
    /// </summary>
    public bool me;

    public void UpdateScore() {
        // A score of 0 means no hourly update has happened yet, so the start score is drawn
        // instead of moving toward scoreLimit.
        if (score.GetValue() == 0) {
            GetStartScore();
            return;
        }
        score.SetValue(ChallengeConfig.scoreLimit + (int)((score.GetValue() - ChallengeConfig.scoreLimit) / (1f + UnityEngine.Random.Range(0, ChallengeConfig.scorePotential))));
        CheckScoreBiggerThanWeapon();
    }

    /// <summary>
    /// Example: 3 weapons and b = 0.6 give 10 * 3 * 1.6 = 48, and a score above 48 adds one weapon.
    /// Counts 2 and 4 add a rare weapon and count 3 adds a normal one; at 5 or more nothing is
    /// added.
    /// </summary>
    void CheckScoreBiggerThanWeapon() {
        int th = (int)(ChallengeConfig.singleWeaponScore * weapons.Count * (1 + b));
        if (score.GetValue() > th) {
            if (weapons.Count == 2) {
                int add = 1;
                while (add > 0) {
                    int random = UnityEngine.Random.Range(0, ChallengeConfig.rareWeapons.Count);
                    if (!weapons.Contains(ChallengeConfig.rareWeapons[random])) {
                        weapons.Add(ChallengeConfig.rareWeapons[random]);
                        add--;
                    }
                }
            } else if (weapons.Count == 3) {
                int add = 1;
                while (add > 0) {
                    int random = UnityEngine.Random.Range(0, ChallengeConfig.normalWeapons.Count);
                    if (!weapons.Contains(ChallengeConfig.normalWeapons[random])) {
                        weapons.Add(ChallengeConfig.normalWeapons[random]);
                        add--;
                    }
                }
            } else if (weapons.Count == 4) {
                int add = 1;
                while (add > 0) {
                    int random = UnityEngine.Random.Range(0, ChallengeConfig.rareWeapons.Count);
                    if (!weapons.Contains(ChallengeConfig.rareWeapons[random])) {
                        weapons.Add(ChallengeConfig.rareWeapons[random]);
                        add--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The placeholder name is replaced by CreatePlayers.
    /// </summary>
    public void CreateNewPlayer(int index) {
        name = "Player" + (index + 1).ToString();
        b = UnityEngine.Random.Range(0.5f, 1f);
        GetStartWeapons(index);
        score = new FakeInt(0);
    }

    /// <summary>
    /// Tiers: slots 0–1 get ids 1 and 5. Slots 2–3 add one rare weapon, slots 4–5 add a normal and
    /// a rare one, and slots 6–7 add a normal one and two distinct rare ones. Slots 8 and up get a
    /// normal, a rare and three distinct ids drawn from 1 up to, but not including, the largest
    /// config key.
    /// </summary>
    void GetStartWeapons(int index) {
        if (index < 2) {
            weapons.Add(1);
            weapons.Add(5);
        } else if (index < 4) {
            weapons.Add(1);
            weapons.Add(5);
            weapons.Add(ChallengeConfig.rareWeapons[UnityEngine.Random.Range(0, ChallengeConfig.rareWeapons.Count)]);
        } else if (index < 6) {
            weapons.Add(1);
            weapons.Add(5);
            weapons.Add(ChallengeConfig.normalWeapons[UnityEngine.Random.Range(0, ChallengeConfig.normalWeapons.Count)]);
            weapons.Add(ChallengeConfig.rareWeapons[UnityEngine.Random.Range(0, ChallengeConfig.rareWeapons.Count)]);
        } else if (index < 8) {
            weapons.Add(1);
            weapons.Add(5);
            weapons.Add(ChallengeConfig.normalWeapons[UnityEngine.Random.Range(0, ChallengeConfig.normalWeapons.Count)]);
            int add = 2;
            while (add > 0) {
                int random = UnityEngine.Random.Range(0, ChallengeConfig.rareWeapons.Count);
                if (!weapons.Contains(ChallengeConfig.rareWeapons[random])) {
                    weapons.Add(ChallengeConfig.rareWeapons[random]);
                    add--;
                }
            }
        } else {
            more = true;
            weapons.Add(ChallengeConfig.normalWeapons[UnityEngine.Random.Range(0, ChallengeConfig.normalWeapons.Count)]);
            weapons.Add(ChallengeConfig.rareWeapons[UnityEngine.Random.Range(0, ChallengeConfig.rareWeapons.Count)]);
            int add = 3;
            while (add > 0) {
                int random = UnityEngine.Random.Range(1, TSingleton<Global>.Singleton.configManager.weaponConfigs.Keys.Max());
                if (!weapons.Contains(random)) {
                    weapons.Add(random);
                    add--;
                }
            }
        }
        // Shuffles so that the fixed ids 1 and 5 do not always come first.
        SulffeWeapons();
    }

    /// <summary>
    /// Each position i swaps with a random position from i to the end (Count excluded), so an
    /// element may stay where it is.
    /// </summary>
    public void SulffeWeapons() {
        for (int i = 0; i < weapons.Count; ++i) {
            int newId = UnityEngine.Random.Range(i, weapons.Count);
            int t = weapons[newId];
            weapons[newId] = weapons[i];
            weapons[i] = t;
        }
    }

    void GetStartScore() {
        if (more) {
            // Example: 5 weapons and b = 0.8 give 50 * [1, 1.8), so 50–89. Without more, 3 weapons
            // and b = 0.6 give 30 * [0.4, 1), so 12–29.
            score = new FakeInt((int)(ChallengeConfig.singleWeaponScore * weapons.Count * UnityEngine.Random.Range(1, 1 + b)));
        } else {
            score = new FakeInt((int)(ChallengeConfig.singleWeaponScore * weapons.Count * UnityEngine.Random.Range(1 - b, 1)));
        }
    }

    /// <summary>
    /// Expects the five fields written by CreateJsonStr; the fraction is read with the invariant culture.
    /// </summary>
    public void InitFromStr(string str) {
        // weapons is appended to and not cleared, so this is meant for a fresh instance.
        string[] ss = str.Split('|');
        name = ss[0];
        string[] sss = ss[1].Split(',');
        for (int i = 0; i < sss.Length; i++) {
            weapons.Add(int.Parse(sss[i]));
        }
        score = new FakeInt(int.Parse(ss[2]));
        b = float.Parse(ss[3], System.Globalization.CultureInfo.InvariantCulture);
        more = ss[4] == "1";
    }

    /// <summary>
    /// Example output: "Ann|3,7,12|120|0.6|0", with the fields split by '|' and the weapon ids by
    /// ','.
    /// </summary>
    public string CreateJsonStr() {
        string s = name + "|";
        for (int i = 0; i < weapons.Count; ++i) {
            s += weapons[i].ToString();
            if (i != weapons.Count - 1) {
                s += ",";
            } else {
                s += "|";
            }
        }
        s += score.GetString() + "|";
        // The invariant culture writes a '.' decimal point whatever the device locale, matching
        // the parse in InitFromStr.
        s += b.ToString(System.Globalization.CultureInfo.InvariantCulture) + "|";
        s += more ? "1" : "0";
        return s;
    }
}
