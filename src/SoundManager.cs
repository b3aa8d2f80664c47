using UnityEngine;

/// <summary>
/// Plays the level's music on one AudioSource and its effects on another; nothing plays while
/// sound is off.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioSource effectSource;

    /// <summary>
    /// One clip for each GameManager.SoundState, in its order; NONE plays nothing.
    /// </summary>
    public AudioClip[] stateClips;

    /// <summary>
    /// The death cries of the sheep, cow, chicken, goat and deer, in the order of playAnimalSound.
    /// </summary>
    public AudioClip[] animalClips;

    /// <summary>
    /// Loops the state's clip as the level's music.
    /// </summary>
    public void setGameLevelSounds(GameManager.SoundState soundState)
    {
        musicSource.clip = stateClips[(int)soundState];
        musicSource.loop = true;
        musicSource.mute = false;
        play(musicSource);
    }

    public void muteMusicExceptEffectSource()
    {
        musicSource.mute = true;
    }

    public void playAnimalSound(int index)
    {
        effectSource.clip = animalClips[index];
        play(effectSource);
    }

    public void playSound(GameManager.SoundState soundState)
    {
        if (soundState != GameManager.SoundState.NONE)
        {
            effectSource.clip = stateClips[(int)soundState];
            play(effectSource);
        }
    }

    private void play(AudioSource source)
    {
        if (UserPrefs.isSound)
        {
            source.Play();
        }
    }
}
