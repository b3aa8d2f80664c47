using UnityEngine;

/// <summary>
/// Keeps the level's game state and plays, through SoundManager, the sound that goes with a change.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum SoundState { NONE, GAMEPLAYSOUND, BUTTONCLICKSOUND, LEVELCOMPLETIONSOUND, LEVELFAIL, WATERSPLASHSOUND, FEMALESCREAMSOUND, HUMANKILLSOUND, PLAYERATTACKSOUND, PLAYEREATSOUND };

    public enum GameState { GAMEPLAY, PAUSEMENU, CAMERAROTATION, LEVELCOMPLETE, LEVELFAIL, RATEUS };

    private GameState currentGameState;

    void Awake()
    {
        ChangeState(GameState.GAMEPLAY);
    }

    public void ChangeState(SoundState soundState)
    {
        SingeltonBase<SoundManager>.Instance.playSound(soundState);
    }

    /// <summary>
    /// The game counts as paused exactly while the pause menu is up.
    /// </summary>
    public void ChangeState(GameState gameState)
    {
        currentGameState = gameState;
        Variables.isPaused = gameState == GameState.PAUSEMENU;
    }

    public void ChangeState(SoundState soundState, GameState gameState)
    {
        ChangeState(soundState);
        ChangeState(gameState);
    }

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public void AddCoins(int coins)
    {
        UserPrefs.totalCoins += coins;
        UserPrefs.Save();
    }
}
