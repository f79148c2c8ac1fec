/// <summary>
/// One instance per type, created on first use through the type's constructor, public or not.
/// </summary>
public class TSingleton<T> where T : class
{
    private static T singleton;

    public static T Singleton
    {
        get
        {
            if (singleton == null)
            {
                singleton = (T)System.Activator.CreateInstance(typeof(T), true);
            }
            return singleton;
        }
    }
}
