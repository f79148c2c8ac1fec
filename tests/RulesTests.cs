/*
 * Checks ChallengeConfig's prize table and how ChallengeToptenPlayer rivals change score and
 * weapons, and survive a round trip through their '|'-separated save string.
 */
using System.Linq;
using Xunit;

public class RulesTests
{
    [Fact]
    public void PrizeTableCoversTheTopFifteen()
    {
        int[] prizes = Enumerable.Range(0, 16).Select(ChallengeConfig.GetPrize).ToArray();
        // Indices 0 to 14 pay a prize and index 15, one past the top fifteen, pays 0; only the
        // first three are diamond prizes.
        Assert.Equal(new[] { 80, 30, 20, 200, 200, 200, 200, 200, 200, 200, 100, 100, 100, 100, 100, 0 }, prizes);
        bool[] diamonds = Enumerable.Range(0, 16).Select(ChallengeConfig.GetPrizeType).ToArray();
        Assert.Equal(new[] { true, true, true }, diamonds.Take(3));
        Assert.All(diamonds.Skip(3), Assert.False);
    }

    [Fact]
    public void RivalScoreIsPulledTowardTheLimitAndGrowsWeapons()
    {
        TestScene.Start();
        ChallengeConfig.InitWeapons();
        ChallengeToptenPlayer high = new ChallengeToptenPlayer();
        high.InitFromStr("A|1,5,7,2,8|1000|0.5|0");
        high.UpdateScore();
        // A score of 1000 may fall by up to 24 with its five weapons kept, while 100 below may
        // rise by up to 19 and gains a third weapon from rareWeapons.
        Assert.InRange(high.score.GetValue(), 976, 1000);
        Assert.Equal(5, high.weapons.Count);

        ChallengeToptenPlayer low = new ChallengeToptenPlayer();
        low.InitFromStr("B|1,5|100|0.5|0");
        low.UpdateScore();
        Assert.InRange(low.score.GetValue(), 100, 119);
        Assert.Equal(3, low.weapons.Count);
        Assert.Contains(low.weapons[2], ChallengeConfig.rareWeapons);

        ChallengeToptenPlayer fresh = new ChallengeToptenPlayer();
        fresh.InitFromStr("C|1,5|0|0.5|1");
        fresh.UpdateScore();
        Assert.InRange(fresh.score.GetValue(), 20, 30);
    }

    [Fact]
    public void RivalSurvivesItsSaveString()
    {
        TestScene.Start();
        ChallengeConfig.InitWeapons();
        ChallengeToptenPlayer rival = new ChallengeToptenPlayer();
        rival.CreateNewPlayer(9);
        rival.score = new FakeInt(321);
        ChallengeToptenPlayer back = new ChallengeToptenPlayer();
        back.InitFromStr(rival.CreateJsonStr());
        Assert.Equal(rival.name, back.name);
        Assert.Equal(rival.weapons, back.weapons);
        Assert.Equal(321, back.score.GetValue());
        // b is compared to three decimal places because it goes through text.
        Assert.Equal(rival.b, back.b, 3);
        Assert.True(back.more);
    }
}
