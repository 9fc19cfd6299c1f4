/*
 * Runs the pause panel. Awake finds the buttons under fixed child paths and wires NGUI click
 * handlers, and each activation sets the sound, camera and vibration button images from Config
 * flags. The toggle handlers flip a Config flag based on the sprite currently shown, swap the
 * image and save the flag through PlayerGameStatusSys. Continue, Restart and the home button hide
 * the panel, and hiding it runs OnDisable, which resumes time and audio.
 */
using UnityEngine;

public class GamePause : MonoBehaviour 
{
    public GameObject panelPause;
    public GameObject btnContinue;
    public GameObject btnRestart;
    public GameObject btnSound;
    public GameObject btnBuyMoto;//no logic
    public GameObject btnPerspective;
    public GameObject btnShock;
    public GameObject btnIndex;


	void Awake ()
	{
        // The panel is the object this script sits on, so SetActive(false) on it disables this
        // component and triggers OnDisable.
        panelPause = transform.gameObject;

        // Paths are relative to this transform. A renamed child makes FindChild return null, and
        // the .gameObject access then throws before any handler is wired.
        btnContinue = transform.FindChild("PauseInfo/btnContinue").gameObject;
        btnRestart = transform.FindChild("PauseInfo/btnRestart").gameObject;
        btnSound = transform.FindChild("PauseSetting/sound").gameObject;
        btnPerspective = transform.FindChild("PauseSetting/perspective").gameObject;
        btnShock = transform.FindChild("PauseSetting/shock").gameObject;
        btnIndex = transform.FindChild("PauseSetting/selectHome").gameObject;

        // Assigning onClick replaces any delegate already on that listener instead of adding to
        // it.
        UIEventListener.Get(btnContinue).onClick = Continue;
        UIEventListener.Get(btnRestart).onClick = Restart;
        UIEventListener.Get(btnSound).onClick = Sound;
        UIEventListener.Get(btnPerspective).onClick = Perspective;
        UIEventListener.Get(btnShock).onClick = Shock;
        UIEventListener.Get(btnIndex).onClick = IndexPage;
	}

	/// <summary>
	/// Runs on every activation, so the buttons match Config even if the flags changed while the
	/// panel was hidden.
	/// </summary>
	void OnEnable () 
    {
        if (Config.isPlaySound)
        {
            ChangeButtonPic(btnSound, "pause_btn_sound_on");
        }
        else
        {
            ChangeButtonPic(btnSound, "pause_btn_sound_off");
        }

        if (Config.isCameraHorizontal)
        {
            ChangeButtonPic(btnPerspective, "pause_btn_perspective_head");
        }
        else
        {
            ChangeButtonPic(btnPerspective, "pause_btn_perspective_overlook");
        }

        if (Config.isShake)
        {
            ChangeButtonPic(btnShock, "pause_btn_shock_on");
        }
        else
        {
            ChangeButtonPic(btnShock, "pause_btn_shock_off");
        }
	}
    /// <summary>
    /// Any path that hides the panel restores normal time scale and unpauses audio.
    /// </summary>
    void OnDisable()
    {
        Time.timeScale = 1f;
        AudioListener.pause = false;
    }

    void IndexPage(GameObject btn)
    {
        // Leaving through this button clears the test drive tag.
        if (Config.TestDriveTag == Config.TagStatus.TagByTest)
        {
            Config.TestDriveTag = Config.TagStatus.TagByNormal;
        }

        if (Config.competitionType == RaceCategory.Normal)
        {
            // Scene and mode indices are shown 1-based, so scene index 0 with mode index 2 is
            // reported as "1 - 3".
            TalkingDataControl.TDMissionFailed((GameConfig.Scenes.CurrentIndex+1) + " - " + (GameConfig.Modes.CurrentIndex+1), "Mission Exit");
        }

        // The panel is hidden, and time resumed through OnDisable, before StopGame and the page
        // switch run.
        panelPause.SetActive(false);
        GameControl.StopGame();
        if (Config.competitionType == RaceCategory.Normal)
        {
            UISwitcher.SwitchPage(UIPageName.Page6BeginGame);
        }
        else
        {
		UISwitcher.SwitchPage(UIPageName.Page3ShowPage);
		}
        ComponentFactory.Get<SoundManager>().PlayBGSound(true);
    }

    void Restart(GameObject btn)
    {
        // Non-normal races have no in-place restart, so they take the home route. The null button
        // is fine because IndexPage never reads it.
        if (Config.competitionType != RaceCategory.Normal)
        {
            IndexPage(null);
            return;
        }

        // These resets happen before PlayGame; hiding the panel would apply them again through
        // OnDisable.
        Time.timeScale = 1f;
        AudioListener.pause = false;
        panelPause.SetActive(false);
        GameControl.PlayGame();
    }

    void Continue(GameObject btn)
    {
        // Continue also puts the game back into the main play mode.
        Config.CurrentMode = GameMode.MainPlayMode;
        Time.timeScale = 1f;
        AudioListener.pause = false;
        panelPause.SetActive(false);
    }

    /// <summary>
    /// 声音开关
    /// </summary>
    /// <param name="btn"></param>
    void Sound(GameObject btn)
    {
        // The sprite on screen, not Config, decides the new state; OnEnable keeps the two in step.
        if (btn.GetComponentInChildren<UISprite>().spriteName == "pause_btn_sound_off")
        {
            Config.isPlaySound = true;
            ChangeButtonPic(btn, "pause_btn_sound_on");
        }
        else
        {
            Config.isPlaySound = false;
            ChangeButtonPic(btn, "pause_btn_sound_off");
        }
        PlayerGameStatusSys.SetBool(GameDataKey.IsPlaySound.ToString(), Config.isPlaySound);
    }

    /// <summary>
    /// 视角切换
    /// </summary>
    /// <param name="btn"></param>
    void Perspective(GameObject btn)
    {
        if (btn.GetComponentInChildren<UISprite>().spriteName == "pause_btn_perspective_overlook")
        {
			Config.isCameraHorizontal = true;
			ChangeButtonPic(btn, "pause_btn_perspective_head");
        }
        else
        {
            Config.isCameraHorizontal = false;
			ChangeButtonPic(btn, "pause_btn_perspective_overlook");
        }
		// The camera is rebuilt immediately, so the view changes while still paused.
		ComponentFactory.Get<CameraControl>().InitCameraModel(Config.isCameraHorizontal);
        PlayerGameStatusSys.SetBool(GameDataKey.CameraHorizontal.ToString(), Config.isCameraHorizontal);
    }

    /// <summary>
    /// 震动开关
    /// </summary>
    /// <param name="btn"></param>
    void Shock(GameObject btn)
    {
        if (btn.GetComponentInChildren<UISprite>().spriteName == "pause_btn_shock_off")
        {
            Config.isShake = true;
            ChangeButtonPic(btn, "pause_btn_shock_on");
        }
        else
        {
            Config.isShake = false;
            ChangeButtonPic(btn, "pause_btn_shock_off");
        }
        PlayerGameStatusSys.SetBool(GameDataKey.IsShake.ToString(), Config.isShake);
    }


    /// <summary>
    /// Setting both the child sprite and the UIButton normalSprite makes hover and press
    /// transitions return to the new image. A null object is skipped.
    /// </summary>
    void ChangeButtonPic(GameObject obj,string name)
    {
        if (obj != null)
        {
            obj.GetComponentInChildren<UISprite>().spriteName = name;
            obj.GetComponent<UIButton>().normalSprite = name;
        }
    }    
}
