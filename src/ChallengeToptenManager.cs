/*
 * Simulates a 15-entry leaderboard: 14 generated opponents plus the local player. The opponents
 * are saved as delimited strings through ChallengeToptenSave. On each refresh CheckSave does one
 * of two things: it starts a new round, first finishing and showing the result of an expired one,
 * or it loads the saved round and catches up by running AddScoreForOneHour once per whole elapsed
 * hour. The local player's entry is then rebuilt from the saved high score and weapons and
 * appended. After that the list is sorted by score, and the scroll view is shown after a short
 * random delay. CheckSave has to run before SortPlayers and scrollView.Init, because it replaces
 * both players and me.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class ChallengeToptenManager : MonoBehaviour {

    public ChallengeToptenScrollView scrollView;
    public ChallengeToptenSave toptenSave;
    /// <summary>
    /// After CheckSave this list holds the 14 opponents followed by me; SortPlayers then reorders
    /// it.
    /// </summary>
    public List<ChallengeToptenPlayer> players = new List<ChallengeToptenPlayer>();
    public GameObject loading;
    public ChallengeUIManager uiManager;

    public ChallengeToptenPlayer me;

    /// <summary>
    /// The weapon pools and names must be ready before anything creates opponents.
    /// </summary>
    private void Awake() {
        ChallengeConfig.InitWeapons();
        ChallengeConfig.LoadNames();
        toptenSave = new ChallengeToptenSave(this);
    }

    void OnEnable() {
        RefreshTopten();
    }

    public void RefreshTopten() {
        CheckSave();
        SortPlayers();
        scrollView.Init(this);
        FakeLoading();
    }

    /// <summary>
    /// Rebuilds the board so that the new high score stored in me is ranked, then tells the scroll
    /// view.
    /// </summary>
    public void OnDefeated()
    {
        CheckSave();
        SortPlayers();
        scrollView.OnDefeat();
    }

    /// <summary>
    /// The list stays hidden and the team number shows "???" for a random 0.3–1 s before the real
    /// group number appears.
    /// </summary>
    void FakeLoading() {
        scrollView.gameObject.SetActive(false);
        loading.SetActive(true);
        uiManager.uiHome.team.text = TSingleton<Global>.Singleton.langManager.GetTranslation("clg_main3") + " ???";
        DOVirtual.DelayedCall(UnityEngine.Random.Range(0.3f, 1f), () => {
            scrollView.gameObject.SetActive(true);
            // Rows are 156 units apart, and this keeps the local player's row third from the top.
            // Index 7 gives (7 - 2) * 156 = 780; indices 0–2 give 0.
            scrollView.itemRoot.localPosition = new Vector3(0, Mathf.Max(0, players.IndexOf(me) - 2) * 156);
            loading.SetActive(false);
            uiManager.uiHome.team.text = TSingleton<Global>.Singleton.langManager.GetTranslation("clg_main3") + toptenSave.json.group.ToString();
        });
    }

    /// <summary>
    /// If there is no save or the round has expired, a new round is started. An empty opponent list
    /// is rebuilt without showing a result. Otherwise the saved round is loaded and brought up to
    /// date.
    /// </summary>
    void CheckSave() {
        if (toptenSave.json == null || toptenSave.CheckIsExpired()) {
            // The expired opponents are loaded and played to the end of their round before being
            // replaced, so the result screen shows final ranks.
            if (toptenSave.json != null) {
                LoadData();
                CheckLastResult();
            }
            CreateNewData();
            SaveTopten();
        } else if (toptenSave.json.players.Count == 0) {
            CreateNewData();
            SaveTopten();
        } else {
            LoadData();
            CheckNeedAddScore();
        }
        // Every branch ends here, so me is appended exactly once after the opponents have been
        // rebuilt.
        CreateMe();
    }

    public void CreateNewData() {
        toptenSave.json = new ChallengeToptenSaveModel();
        // DayOfWeek counts Sunday as 0, so Sunday–Wednesday gives type 1 and Thursday–Saturday
        // gives type 2.
        toptenSave.json.type = ((int)DateTime.Now.DayOfWeek <= 3) ? 1 : 2;
        DateTime now = DateTime.Now;
        DateTime start = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
        // The round start is Sunday for type 1 and Thursday for type 2.
        start = start.AddDays(-((toptenSave.json.type == 1) ? (int)now.DayOfWeek : ((int)now.DayOfWeek - 4)));
        // Example: Tuesday 10:30 gives type 1, a start of Sunday 00:00 and a span of 58 hours. The
        // group is then drawn from 5800–11599, and 58 hours of scoring are simulated at once.
        TimeSpan ts = now - start;
        int span = (int)ts.TotalHours;
        toptenSave.json.group = UnityEngine.Random.Range(100 * span, 200 * span);
        // Later catch-up counts hours from this moment.
        toptenSave.json.lastupdate = TSingleton<Global>.Singleton.GetTimeStamp();
        CreatePlayers();
        for (int i = 0; i < span; ++i) {
            AddScoreForOneHour();
        }
    }

    public void CheckLastResult()
    {
        DateTime now = DateTime.Now;
        // lastupdate is read as seconds after the epoch in local time, so DayOfWeek matches the
        // local calendar used by CreateNewData.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        DateTime lastTime = startTime.AddSeconds(toptenSave.json.lastupdate);
        // A type 1 round ends at the midnight that starts Thursday, and type 2 at the midnight
        // that starts the next Sunday. Example: type 1 last updated Tuesday 15:00 gives Thursday
        // 00:00, so ts is 33 hours.
        var finish = lastTime.AddDays((toptenSave.json.type == 1) ? (4 - (int)lastTime.DayOfWeek) : (7 - (int)lastTime.DayOfWeek));
        finish = new DateTime(finish.Year, finish.Month, finish.Day);
        TimeSpan ts = finish - lastTime;
        // Whole days count too, so every hour left in the round is run.
        for (int i = 0; i < (int)ts.TotalHours; ++i)
        {
            AddScoreForOneHour();
        }
        // me is added to the finished board so that ShowResult can find its final rank.
        CreateMe();
        SortPlayers();
        uiManager.uiResult.ShowResult();
        uiManager.uiResult.gameObject.SetActive(true);

        // Reset only after ShowResult has read the weapon count, so the me created afterwards in
        // CheckSave starts the new round at 0.
        TSingleton<Global>.Singleton.saveManager.playerData.challenge_highscore.SetValue(0);
        TSingleton<Global>.Singleton.saveManager.playerData.challenge_weapons = new List<FakeInt>();
        TSingleton<Global>.Singleton.saveManager.SaveData();
    }

    /// <summary>
    /// Only opponents are rebuilt here, because SaveTopten never writes me.
    /// </summary>
    public void LoadData() {
        players.Clear();
        for (int i = 0; i < toptenSave.json.players.Count; i++) {
            var player = new ChallengeToptenPlayer();
            player.InitFromStr(toptenSave.json.players[i]);
            players.Add(player);
        }
    }

    void CheckNeedAddScore() {
        long now = TSingleton<Global>.Singleton.GetTimeStamp();
        long span = now - toptenSave.json.lastupdate;
        // Only whole hours count; lastupdate moves on by those hours, so leftover minutes carry over.
        int hours = (int)(span / 3600);
        if (ChallengeConfig.testMode) hours = 1;
        for (int i = 0; i < hours; ++i) {
            AddScoreForOneHour();
        }
        // Under an hour nothing changes, and nothing is saved.
        if (hours > 0) {
            toptenSave.json.lastupdate = now - span % 3600;
            SaveTopten();
        }
    }

    /// <summary>
    /// Every caller runs this while players holds only the 14 opponents at indices 0–13, before
    /// CreateMe, so the local player's score never changes here.
    /// </summary>
    void AddScoreForOneHour() {
        List<int> indexes = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
        // The integer Random.Range excludes its upper bound, hence the +1; the defaults give 1–5
        // opponents.
        int count = UnityEngine.Random.Range(ChallengeConfig.scoreUpdateMinPlayer, ChallengeConfig.scoreUpdateMaxPlayer + 1);
        for (int k = 0; k < count; ++k) {
            int indexIndex = UnityEngine.Random.Range(0, indexes.Count);
            players[indexes[indexIndex]].UpdateScore();
            players[indexes[indexIndex]].SulffeWeapons();
            // Removing the drawn slot keeps any opponent from being updated twice in the same
            // hour.
            indexes.RemoveAt(indexIndex);
        }
    }

    public void SaveTopten() {
        toptenSave.json.players.Clear();
        for (int i = 0; i < players.Count; ++i) {
            // The local player's data lives in the player save, not in the leaderboard save.
            if (players[i].me) continue;
            toptenSave.json.players.Add(players[i].CreateJsonStr());
        }
        toptenSave.SaveData();
    }

    /// <summary>
    /// Slot i sets the starting weapon tier, and the placeholder name from CreateNewPlayer is
    /// replaced with a name from the shared list.
    /// </summary>
    void CreatePlayers() {
        players.Clear();
        toptenSave.json.players = new List<string>();
        List<int> nameIndexes = CreateNameIndex();
        for (int i = 0; i < 14; ++i) {
            var player = new ChallengeToptenPlayer();
            player.CreateNewPlayer(i);
            player.name = ChallengeConfig.names.names[nameIndexes[i]];
            players.Add(player);
            toptenSave.json.players.Add(player.CreateJsonStr());
        }
    }

    /// <summary>
    /// Redraws until 14 distinct indices are found, which only finishes if the name list has at
    /// least 14 entries.
    /// </summary>
    List<int> CreateNameIndex()
    {
        List<int> result = new List<int>();
        while (result.Count < 14)
        {
            int randomIndex = UnityEngine.Random.Range(0, ChallengeConfig.names.names.Length);
            if (!result.Contains(randomIndex))
            {
                result.Add(randomIndex);
            }
        }
        return result;
    }

    /// <summary>
    /// Sorts in descending order. List.Sort is not stable, so players with equal scores can swap
    /// places between calls.
    /// </summary>
    public void SortPlayers() {
        players.Sort((ChallengeToptenPlayer p1, ChallengeToptenPlayer p2) => {
            if (p1.score.GetValue() > p2.score.GetValue()) return -1;
            if (p1.score.GetValue() < p2.score.GetValue()) return 1;
            return 0;
        });
    }

    /// <summary>
    /// Builds a fresh entry on every call. A missing name gets a random one from "player101" to
    /// "player99998", and it is saved straight away.
    /// </summary>
    void CreateMe() {
        me = new ChallengeToptenPlayer();
        me.me = true;
        if (TSingleton<Global>.Singleton.saveManager.playerData.playername == string.Empty)
        {
            TSingleton<Global>.Singleton.saveManager.playerData.playername = "player" + UnityEngine.Random.Range(101, 99999).ToString();
            TSingleton<Global>.Singleton.saveManager.SaveData();
        }
        me.name = TSingleton<Global>.Singleton.saveManager.playerData.playername;
        me.score = new FakeInt(TSingleton<Global>.Singleton.saveManager.playerData.challenge_highscore.GetValue());
        me.weapons = new List<int>();
        for (int i = 0; i < TSingleton<Global>.Singleton.saveManager.playerData.challenge_weapons.Count; ++i) {
            me.weapons.Add(TSingleton<Global>.Singleton.saveManager.playerData.challenge_weapons[i].GetValue());
        }
        players.Add(me);
    }

}
