// Stand-in for NGUI's UIButton: isEnabled lives on the object's Collider.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public string normalSprite;

    /// <summary>
    /// With no collider, this stub reads true and its setter adds a BoxCollider; NGUI reads false
    /// and adds none.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c == null)
            {
                c = gameObject.AddComponent<BoxCollider>();
            }
            c.enabled = value;
        }
    }
}
