// Stand-in for NGUI's scroll view parts: UIWrapContent, UIDragScrollView, UICenterOnChild.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
    public void CenterOn(Transform target)
    {
    }
}
