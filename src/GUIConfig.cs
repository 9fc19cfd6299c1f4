using UnityEngine;

/// <summary>
/// Screen size over the 1280x720 design size.
/// </summary>
public static class GUIConfig
{
    public static float scalingX { get { return Screen.width / 1280f; } }

    public static float scalingY { get { return Screen.height / 720f; } }
}
