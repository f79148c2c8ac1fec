/*
 * Serializable state of one leaderboard round: the round type (1 for a Sunday start, 2 for a
 * Thursday start), the team number shown, one delimited string per opponent, and the timestamp up
 * to which hours have been simulated.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class ChallengeToptenSaveModel
{
    public int type;
    public int group;
    public List<string> players;
    public long lastupdate;
}
