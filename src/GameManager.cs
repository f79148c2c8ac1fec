/// <summary>
/// Keeps the current run's score: reset when a run starts, one point per fruit cut.
/// </summary>
public class GameManager
{
    private int score;

    public GameManager()
    {
        EventManager.StartListening(EVENT_TYPE.OnGameStart, pram => score = 0);
        EventManager.StartListening(EVENT_TYPE.OnFruitCut, pram => score++);
    }

    public int GetScore()
    {
        return score;
    }
}
