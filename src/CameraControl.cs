using UnityEngine;

public class CameraControl : MonoBehaviour
{
    void Awake()
    {
        ComponentFactory.Register(this);
    }

    /// <summary>
    /// Pitch of the head view (horizontal) or of the overlook view.
    /// </summary>
    public void InitCameraModel(bool horizontal)
    {
        transform.rotation = Quaternion.Euler(horizontal ? 10f : 30f, 0f, 0f);
    }
}
