/*
 * Checks the challenge top-ten board through scene reopenings. It covers creating and restoring
 * the board, round start and expiry by week half, settling an expired round with its prize,
 * hour-by-hour catch-up of rival scores, and editing the player's name. SaveRound rewinds the
 * stored round so that Open(false), which keeps saved data, sees it as older. Row reads the shown
 * rows in sibling order.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ToptenTests
{
    static ChallengeToptenScrollViewItem Row(ChallengeUIManager ui, int index)
    {
        return ui.toptenManager.scrollView.itemRoot.Cast<Transform>().ElementAt(index).GetComponent<ChallengeToptenScrollViewItem>();
    }

    /// <summary>
    /// Saves the round as if last seen at lastTime (local), with every rival at score.
    /// </summary>
    static void SaveRound(ChallengeToptenManager topten, DateTime lastTime, int score)
    {
        // Type 1 marks a round in Sunday to Wednesday (DayOfWeek 0 to 3) and type 2 one in
        // Thursday to Saturday, matching the half of the week that lastTime falls in.
        topten.toptenSave.json.type = (int)lastTime.DayOfWeek <= 3 ? 1 : 2;
        topten.toptenSave.json.lastupdate = new DateTimeOffset(lastTime).ToUnixTimeSeconds();
        topten.players.ForEach(p => p.score = new FakeInt(score));
        topten.SaveTopten();
    }

    [Fact]
    public void FirstOpenCreatesSortedBoardAndReopenRestoresItWithElapsedHours()
    {
        ChallengeUIManager ui = TestScene.Open();
        ChallengeToptenManager topten = ui.toptenManager;
        Assert.Equal(15, topten.scrollView.itemRoot.Cast<Transform>().Count());
        Assert.StartsWith("TEAM " + topten.toptenSave.json.group, ui.uiHome.team.text);
        int[] scores = Enumerable.Range(0, 15).Select(i => int.Parse(Row(ui, i).txtScore.text)).ToArray();
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        Assert.True(Row(ui, 14).txtNo.gameObject.activeSelf);
        Assert.Equal("15", Row(ui, 14).txtNo.text);
        string[] rivals = topten.players.Where(p => !p.me).Select(p => p.name).OrderBy(n => n).ToArray();
        Assert.All(rivals, n => Assert.Contains(n, ChallengeConfig.names.names));

        // Rewinds three hours with every rival at 100. On reopen the rivals must be unchanged,
        // their total must exceed 14 x 100 = 1400, and lastupdate must be within five seconds of
        // now.
        SaveRound(topten, DateTime.Now.AddHours(-3), 100);
        ui = TestScene.Open(false);
        Assert.Equal(rivals, ui.toptenManager.players.Where(p => !p.me).Select(p => p.name).OrderBy(n => n));
        Assert.True(ui.toptenManager.players.Where(p => !p.me).Sum(p => p.score.GetValue()) > 14 * 100);
        Assert.InRange(TestScene.Global.GetTimeStamp() - ui.toptenManager.toptenSave.json.lastupdate, 0, 5);
    }

    [Fact]
    public void NewRoundStartsAtItsFirstDayAndBackFillsTheHours()
    {
        ChallengeUIManager ui = TestScene.Open();
        DateTime now = DateTime.Now;
        int day = (int)now.DayOfWeek;
        // Hours since the current half began. For example, on Friday (5) at 10:00 the start is 5 -
        // 4 = 1 day back, so span is 34 and the group must lie in 3400 to 6799. At span 0,
        // Math.Max lifts the upper bound from -1 to 0.
        int span = (int)(now - now.Date.AddDays(-(day <= 3 ? day : day - 4))).TotalHours;
        ui.toptenManager.CreateNewData();
        Assert.Equal(day <= 3 ? 1 : 2, ui.toptenManager.toptenSave.json.type);
        Assert.InRange(ui.toptenManager.toptenSave.json.group, 100 * span, Math.Max(0, 200 * span - 1));
    }

    [Fact]
    public void ExpiryFollowsTheWeekHalfAndTheWeek()
    {
        ChallengeToptenSave save = TestScene.Open().toptenManager.toptenSave;
        Assert.False(save.CheckIsExpired());
        // Eight days back is past any round, so the round expires. Restoring the time but swapping
        // type 1 and 2 through 3 - type also counts as expired.
        save.json.lastupdate -= 8 * 24 * 3600;
        Assert.True(save.CheckIsExpired());
        save.json.lastupdate += 8 * 24 * 3600;
        save.json.type = 3 - save.json.type;
        Assert.True(save.CheckIsExpired());
    }

    [Fact]
    public void ExpiredRoundIsSettledAndPrizePaid()
    {
        ChallengeUIManager ui = TestScene.Open();
        TestScene.Global.saveManager.playerData.challenge_highscore.SetValue(1000);
        TestScene.Global.saveManager.playerData.challenge_weapons.Add(new FakeInt(1));
        // An eight-day-old round with the player's 1000 above every rival's 10 is settled on
        // reopen. The reopen shows the result with prize 80, clears the stored high score and
        // challenge weapons, and starts a newer round.
        SaveRound(ui.toptenManager, DateTime.Now.AddDays(-8), 10);
        TestScene.Global.saveManager.SaveData();
        long before = ui.toptenManager.toptenSave.json.lastupdate;

        ui = TestScene.Open(false);
        Assert.True(ui.uiResult.gameObject.activeSelf);
        Assert.Equal("noSprites0", ui.uiResult.noImg.sprite.name);
        Assert.Equal("80", ui.uiResult.prize.text);
        Assert.Equal(0, new SaveManager().playerData.challenge_highscore.GetValue());
        Assert.Empty(new SaveManager().playerData.challenge_weapons);
        Assert.True(ui.toptenManager.toptenSave.json.lastupdate > before);

        // The Get button hides at once, but the panel closes and the 80 diamonds reach storage and
        // the gold panel only after the 1.1 second pause.
        ui.uiResult.OnClickGet();
        Assert.False(ui.uiResult.btnGet.activeSelf);
        MonoBehaviour.RunSeconds(1.1f);
        Assert.False(ui.uiResult.gameObject.activeSelf);
        Assert.Equal(80, new SaveManager().playerData.diamonds);
        Assert.Equal("80", ui.goldPanel.diamond.text);

        ui.uiPrize.gameObject.SetActive(true);
        Assert.Equal(ChallengeConfig.prize.Select(p => p.ToString()), ui.uiPrize.prizes.Select(t => t.text));
        ui.uiPrize.OnClickOK();
        Assert.False(ui.uiPrize.gameObject.activeSelf);
    }

    [Fact]
    public void LowRankPrizeIsPaidInCoins()
    {
        ChallengeUIManager ui = TestScene.Open();
        // With no high score the player shows rank 15, and the prize is paid as 100 coins with no
        // diamonds.
        SaveRound(ui.toptenManager, DateTime.Now.AddDays(-8), 10);
        ui = TestScene.Open(false);
        Assert.Equal("15", ui.uiResult.no.text);
        ui.uiResult.OnClickGet();
        MonoBehaviour.RunSeconds(1.1f);
        Assert.Equal(100, TestScene.Global.saveManager.playerData.coins);
        Assert.Equal(0, TestScene.Global.saveManager.playerData.diamonds);
        Assert.Equal("100", ui.goldPanel.coin.text);
    }

    [Fact]
    public void SettlingRunsEveryHourLeftInTheRound()
    {
        ChallengeUIManager ui = TestScene.Open();
        // Sunday 10:00 two weeks back. From there to the end of Wednesday is 14 + 3 x 24 = 86
        // hours, the number the later comment relies on.
        DateTime sunday = DateTime.Now.Date.AddDays(-14 - (int)DateTime.Now.DayOfWeek).AddHours(10);
        SaveRound(ui.toptenManager, sunday, 1);
        // ChallengeConfig is static and outlives the test, so the widened limits are set back to
        // 500, 0.05 and 1 in finally even if settling throws.
        ChallengeConfig.scoreLimit = 1000000000;
        ChallengeConfig.scorePotential = 1;
        ChallengeConfig.scoreUpdateMinPlayer = 14;
        try
        {
            ui.toptenManager.LoadData();
            ui.toptenManager.CheckLastResult();
        }
        finally
        {
            ChallengeConfig.scoreLimit = 500;
            ChallengeConfig.scorePotential = 0.05f;
            ChallengeConfig.scoreUpdateMinPlayer = 1;
        }
        // 86 hours pull every rival to the limit; 14 would leave millions to go.
        Assert.All(ui.toptenManager.players.Where(p => !p.me), p => Assert.True(p.score.GetValue() > 1000000000 - 1000));
    }

    [Fact]
    public void EditingOwnRowSavesTheNameAndABlankNameGetsOne()
    {
        ChallengeUIManager ui = TestScene.Open();
        // Exactly one row shows tipMe. Its default name is player plus digits and is already
        // saved.
        ChallengeToptenScrollViewItem mine = Enumerable.Range(0, 15).Select(i => Row(ui, i)).Single(r => r.tipMe.activeSelf);
        Assert.Matches(new Regex("^player[0-9]+$"), mine.input.text);
        Assert.Equal(mine.input.text, new SaveManager().playerData.playername);
        Assert.True(mine.input.enabled);
        mine.input.text = "Zed";
        mine.OnNameChange();
        Assert.Equal("Zed", new SaveManager().playerData.playername);

        // A blank name goes through OnNameChange, and the refreshed board gives the player a
        // player-plus-digits name again.
        mine.input.text = "";
        mine.OnNameChange();
        ui.toptenManager.RefreshTopten();
        Assert.Matches(new Regex("^player[0-9]+$"), ui.toptenManager.me.name);
    }
}
