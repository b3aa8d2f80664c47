using UnityEngine;

/// <summary>
/// Holds the sprites that the HUD swaps in at run time, found by name.
/// </summary>
public class ReferenceScript : MonoBehaviour
{
    public Sprite[] sprites;

    /// <summary>
    /// The sprite of that name, or null when none is held.
    /// </summary>
    public Sprite GetSprite(string spriteName)
    {
        foreach (Sprite sprite in sprites)
        {
            if (sprite.name.Equals(spriteName))
            {
                return sprite;
            }
        }
        return null;
    }
}
