using UnityEngine;

/// <summary>
/// The race page. Its pause button freezes the race and opens the GamePause panel, whose buttons
/// undo it.
/// </summary>
public class Page17MainPage : MonoBehaviour
{
    GameObject gamePause;

    void Awake()
    {
        ComponentFactory.Register(this);
        gamePause = transform.FindChild("GamePause").gameObject;
        UIEventListener.Get(transform.FindChild("PauseButton").gameObject).onClick = onClickPauseButton;
    }

    void onClickPauseButton(GameObject button)
    {
        Time.timeScale = 0f;
        AudioListener.pause = true;
        gamePause.SetActive(true);
    }

    public void Reset()
    {
        Config.Reset();
    }

    public void ResetBySaveme()
    {
        Config.ResetForSaveme();
    }
}
