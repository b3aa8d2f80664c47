/// <summary>
/// Fixed values of the game. The challenge tables are indexed [area][challenge]: areas 0 to 3
/// hold five challenges each, area 4 one, area 5 five, areas 6 and 7 three and area 8 two.
/// </summary>
public static class Constants
{
    public enum LevelType { HUMAN_KILLING, ANIMAL_KILLING };

    public static LevelType currentLevelType = LevelType.ANIMAL_KILLING;

    /// <summary>
    /// Seconds allowed for each challenge.
    /// </summary>
    public static readonly int[][] CHALLENGE_TIMER =
    {
        new int[] { 60, 75, 90, 105, 120 },
        new int[] { 60, 75, 90, 105, 120 },
        new int[] { 60, 75, 90, 105, 120 },
        new int[] { 90, 105, 120, 135, 150 },
        new int[] { 120 },
        new int[] { 90, 90, 120, 120, 150 },
        new int[] { 90, 120, 150 },
        new int[] { 90, 120, 150 },
        new int[] { 150, 180 }
    };

    public static readonly int[][] CHALLENGE_SCORES =
    {
        new int[] { 100, 150, 200, 250, 300 },
        new int[] { 100, 150, 200, 250, 300 },
        new int[] { 100, 150, 200, 250, 300 },
        new int[] { 150, 200, 250, 300, 350 },
        new int[] { 300 },
        new int[] { 200, 200, 250, 250, 300 },
        new int[] { 250, 300, 350 },
        new int[] { 250, 300, 350 },
        new int[] { 400, 500 }
    };

    public static readonly int[][] CHALLENGE_COINS =
    {
        new int[] { 50, 75, 100, 125, 150 },
        new int[] { 50, 75, 100, 125, 150 },
        new int[] { 50, 75, 100, 125, 150 },
        new int[] { 75, 100, 125, 150, 175 },
        new int[] { 150 },
        new int[] { 100, 100, 125, 125, 150 },
        new int[] { 125, 150, 175 },
        new int[] { 125, 150, 175 },
        new int[] { 200, 250 }
    };

    public static readonly int[][] CHALLENGE_GEMS =
    {
        new int[] { 1, 1, 2, 2, 3 },
        new int[] { 1, 1, 2, 2, 3 },
        new int[] { 1, 1, 2, 2, 3 },
        new int[] { 1, 2, 2, 3, 3 },
        new int[] { 3 },
        new int[] { 2, 2, 3, 3, 4 },
        new int[] { 3, 3, 4 },
        new int[] { 3, 3, 4 },
        new int[] { 4, 5 }
    };

    /// <summary>
    /// The name of the object that the hint arrow points at: the quest holder for fetching quests,
    /// else the sea creature of the area.
    /// </summary>
    public static readonly string[][] ARROW_TARGETS =
    {
        new string[] { "QuestHolder", "QuestHolder", "QuestHolder", "QuestHolder", "QuestHolder" },
        new string[] { "QuestHolder", "QuestHolder", "QuestHolder", "QuestHolder", "QuestHolder" },
        new string[] { "QuestHolder", "QuestHolder", "QuestHolder", "QuestHolder", "QuestHolder" },
        new string[] { "QuestHolder", "QuestHolder", "QuestHolder", "QuestHolder", "QuestHolder" },
        new string[] { "SinkBoat" },
        new string[] { "Dolphin", "Dolphin", "Dolphin", "Dolphin", "QuestHolder" },
        new string[] { "Octopus", "Octopus", "Octopus" },
        new string[] { "Turtle", "Turtle", "Turtle" },
        new string[] { "RedSeaDragon", "RedSeaDragon" }
    };

    public static readonly string[] TUTORIAL_DESCRIPTION =
    {
        "Move with the joystick.",
        "Press attack when prey is near to kill it.",
        "Press jump to leap onto prey.",
        "Follow the radar to find prey."
    };

    /// <summary>
    /// Coins for completing a level.
    /// </summary>
    public const int CHALLENGE_REWARD = 100;
}
