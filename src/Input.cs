/// <summary>
/// The game's own input flags, beside UnityEngine.Input. While overRideNeeded is true, world swipes are ignored.
/// </summary>
public static class Input
{
    public static bool overRideNeeded = false;
}
