/*
 * Drives whole challenge runs through the UI: the scene opens with TestScene.Open, a run starts
 * from the weapon screen, a Knife cuts fruit, and EventManager fires OnGameFailed. The tests then
 * check the continue screen, the saved high score and the top-ten board. Time is advanced with
 * RunSeconds so that each UI transition can finish before the next check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static void Cut(int fruits)
    {
        // A new knife and fruit are made per call and the same fruit is cut repeatedly; each cut
        // is expected to add one point, as three cuts give 3 below.
        Knife knife = new GameObject("knife").AddComponent<Knife>();
        Fruit fruit = new GameObject("fruit").AddComponent<Fruit>();
        for (int i = 0; i < fruits; i++)
        {
            knife.Cut(fruit);
        }
    }

    /// <summary>
    /// A run started from the prepare screen that cuts the fruits, then fails.
    /// </summary>
    static void StartAndFail(int fruits)
    {
        EventManager.TriggerEvent(EVENT_TYPE.OnChallengeBackStartGame);
        MonoBehaviour.RunSeconds(0.6f);
        Cut(fruits);
        EventManager.TriggerEvent(EVENT_TYPE.OnGameFailed);
        MonoBehaviour.RunSeconds(0.6f);
    }

    [Fact]
    public void RunPreparesStartsContinuesAndEndsOnTheBoard()
    {
        ChallengeUIManager ui = TestScene.Open();
        // Every rival is set to score 1 and saved, so the player's final 4 must head the board.
        ui.toptenManager.players.ForEach(p => p.score = new FakeInt(1));
        ui.toptenManager.SaveTopten();

        ui.uiWeapon.gameObject.SetActive(true);
        Assert.Equal(new[] { 1, 5 }, new SaveManager().playerData.challenge_weapons.Select(w => w.GetValue()));
        MonoBehaviour.RunSeconds(0.9f);
        Assert.Equal(ui.uiHome.weaponPos[1], ui.uiHome.weaponImages[1].transform.position);
        Assert.Equal(Vector3.one, ui.uiHome.weaponImages[1].transform.localScale);

        ui.uiWeapon.OnStartGame();
        MonoBehaviour.RunSeconds(1.3f);
        Assert.False(ui.uiWeapon.gameObject.activeSelf);
        Assert.True(ui.uiGame.scoreObj.activeSelf);
        Assert.Equal(2, ui.uiGame.objLifes.Count(l => l.transform.Find("alive").gameObject.activeSelf));
        Assert.True(ui.uiGame.objLifes[0].transform.Find("now").gameObject.activeSelf);

        Cut(3);
        Assert.Equal(3, TestScene.Global.gameManager.GetScore());
        EventManager.TriggerEvent(EVENT_TYPE.OnGameFailed);
        MonoBehaviour.RunSeconds(0.6f);
        Assert.True(ui.uiContinue.gameObject.activeSelf);
        ui.uiContinue.GetComponent<ChallengeUIContinue>().OnClickContinue();
        MonoBehaviour.RunSeconds(0.6f);
        Assert.True(ui.uiGame.gameObject.activeSelf);
        Assert.False(ui.uiContinue.gameObject.activeSelf);

        Cut(1);
        EventManager.TriggerEvent(EVENT_TYPE.OnGameFailed);
        MonoBehaviour.RunSeconds(6);
        Assert.True(ui.uiHome.gameObject.activeSelf);
        // Three cuts before continuing plus one after make 4, so a continued run keeps its earlier
        // score.
        Assert.Equal(4, new SaveManager().playerData.challenge_highscore.GetValue());
        ChallengeToptenScrollViewItem first = ui.toptenManager.scrollView.itemRoot.Cast<Transform>().First().GetComponent<ChallengeToptenScrollViewItem>();
        Assert.True(first.tipMe.activeSelf);
        Assert.Equal("4", first.txtScore.text);
        Assert.Equal(15, ui.toptenManager.scrollView.itemRoot.Cast<Transform>().Count());
        Assert.True(ui.toptenManager.scrollView.rect.vertical);
    }

    [Fact]
    public void ContinueIsOfferedOnlyAboveSeventyPercentOfTheBestAndGiveUpEnds()
    {
        ChallengeUIManager ui = TestScene.Open();
        TestScene.Global.saveManager.playerData.challenge_highscore.SetValue(10);
        // With a best of 10, seven cuts (exactly 70%) offer no continue and the run ends, while
        // eight cuts offer it.
        StartAndFail(7);
        Assert.False(ui.uiContinue.gameObject.activeSelf);
        Assert.False(ui.uiGame.gameObject.activeSelf);

        StartAndFail(8);
        Assert.True(ui.uiContinue.gameObject.activeSelf);
        ui.uiContinue.GetComponent<ChallengeUIContinue>().OnClickGiveUp();
        MonoBehaviour.RunSeconds(0.6f);
        Assert.False(ui.uiContinue.gameObject.activeSelf);
        Assert.True(ui.uiHome.gameObject.activeSelf);
        // Giving up at 8 leaves the best of 10 unchanged.
        Assert.Equal(10, TestScene.Global.saveManager.playerData.challenge_highscore.GetValue());
    }
}
