public static class UnLockAllScenes
{
    /// <summary>
    /// The scene last tapped on the scene page.
    /// </summary>
    public static int scenesIndex;
}
