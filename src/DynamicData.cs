/// <summary>
/// Values of the current run, set by the game while it runs.
/// </summary>
public static class DynamicData
{
    public static float RunDistance = 0;
    public static float RunTime = 0;
}
