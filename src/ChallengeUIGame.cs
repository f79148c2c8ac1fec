/*
 * Game-screen panel whose InitLife matches the life objects to the saved challenge weapons,
 * reusing entries already in objLifes and appending missing ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeUIGame : ChallengeUIBase
{
    public GameObject scoreObj;
    public List<GameObject> objLifes = new List<GameObject>();

    /// <summary>
    /// One life per challenge weapon, each with the hidden children "now" and "alive".
    /// </summary>
    public void InitLife()
    {
        for (int i = 0; i < TSingleton<Global>.Singleton.saveManager.playerData.challenge_weapons.Count; ++i)
        {
            // A new life is added only when the list is exactly one short. With 3 weapons and 1
            // life, i = 1 and i = 2 create life1 and life2; lives beyond the weapon count are left
            // untouched.
            if (i == objLifes.Count)
            {
                GameObject life = new GameObject("life" + i);
                life.transform.SetParent(transform);
                // Lives are spaced 100 units apart along x, e.g. life2 at x = 200.
                life.transform.localPosition = new Vector3(i * 100, 0);
                new GameObject("now").transform.SetParent(life.transform);
                new GameObject("alive").transform.SetParent(life.transform);
                objLifes.Add(life);
            }
            // Find needs children named exactly now and alive; a life missing one gives null here
            // and throws.
            objLifes[i].transform.Find("now").gameObject.SetActive(false);
            objLifes[i].transform.Find("alive").gameObject.SetActive(false);
        }
    }
}
