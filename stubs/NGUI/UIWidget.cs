// Stand-in for NGUI's UIWidget, UILabel and UISprite.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight
    }

    public int width = 100;
    public int height = 100;
    public float alpha = 1f;
    public float aspectRatio = 1f;
    public AspectRatioSource keepAspectRatio;
    public bool autoResizeBoxCollider;

    /// <summary>
    /// This stub only stores the sizes; NGUI also marks the widget changed and can resize its box
    /// collider.
    /// </summary>
    public void SetDimensions(int w, int h)
    {
        if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
        {
            w = (int)Math.Round(h * aspectRatio);
        }
        else if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
        {
            h = (int)Math.Round(w / aspectRatio);
        }
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public string spriteName;
}
