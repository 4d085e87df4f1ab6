/// <summary>
/// The player's score, which each destroyed vehicle raises by its scoreValue.
/// </summary>
public static class ScoreManager
{
    public static int score;
}
