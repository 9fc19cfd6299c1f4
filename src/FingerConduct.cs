/*
 * Shows a hidden Finger object for a guide step only when the step is above the saved one, and
 * saves that step when the showing finger is closed, so each step shows until it is closed once.
 */
using UnityEngine;

/// <summary>
/// The first-run guide finger. Steps are numbered in order and the highest step closed is saved.
/// </summary>
public class FingerConduct : MonoBehaviour
{
    GameObject finger;

    int showingStep;

    void Awake()
    {
        ComponentFactory.Register(this);
        finger = new GameObject("Finger");
        finger.transform.parent = transform;
        finger.SetActive(false);
    }

    static int SavedStep
    {
        get { return PlayerGameStatusSys.GetInt(GameDataKey.FingerConductStep.ToString()); }
    }

    public void ShowIfNecessary(int step, FingerConductType type)
    {
        // Saved 2: step 2 does nothing, step 3 shows.
        if (step > SavedStep)
        {
            showingStep = step;
            finger.SetActive(true);
        }
    }

    public void CloseIfShowing()
    {
        if (IsShowing())
        {
            finger.SetActive(false);
            PlayerGameStatusSys.SetInt(GameDataKey.FingerConductStep.ToString(), showingStep);
            PlayerGameStatusSys.Flush();
        }
    }

    /// <summary>
    /// Hides without saving, so the same step can show again.
    /// </summary>
    public void Hide()
    {
        finger.SetActive(false);
    }

    public bool IsShowing()
    {
        return finger.activeSelf;
    }

    public bool HasNotShowing(int step)
    {
        return SavedStep < step;
    }
}
