/*
 * Hides the object it is on when its private Close method runs.
 */
using UnityEngine;

public class UIHintEvent : MonoBehaviour
{
    private void Close() {
        this.gameObject.SetActive(false);
    }
}
