/// <summary>
/// Holds the leaderboard id that GameController's ranking button shows.
/// </summary>
public static class Bounce100
{
    public const string leaderboard_bounce100 = "LEADERBOARD_ID_PLACEHOLDER";
}
