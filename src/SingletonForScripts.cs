/// <summary>
/// The one T of a plain script that is no component, made when first asked for.
/// </summary>
public class SingletonForScripts<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
