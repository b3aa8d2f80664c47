/// <summary>
/// What DeviceSpecificationCheck reads of the device once per app run.
/// </summary>
public static class StaticVariables
{
    public static bool onlyOnce;
    public static int SystemMemorySize;
    public static int videoGraphicsMemorySize;
    public static bool supportShadows;
}
