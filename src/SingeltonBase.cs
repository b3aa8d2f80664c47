using UnityEngine;

/// <summary>
/// The one T of the level: found in the scene when first asked for, or made on a new object of its
/// own when the level has none. A new level's T is found again once the old one is destroyed.
/// </summary>
public class SingeltonBase<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
