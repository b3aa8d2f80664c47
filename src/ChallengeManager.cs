/// <summary>
/// Keeps whether the timed challenges are on offer to the player.
/// </summary>
public class ChallengeManager
{
    public bool challengesOffered;

    /// <summary>
    /// Called when a timed challenge runs out: the challenges are offered again.
    /// </summary>
    public void showChallenges()
    {
        challengesOffered = true;
    }
}
