using System;
using UnityEngine;

/// <summary>
/// The start: restores the saved settings and adds the components the pages reach through
/// ComponentFactory. Also starts and stops a race.
/// </summary>
public class GameControl : MonoBehaviour
{
    void Awake()
    {
        Config.isPlaySound = PlayerGameStatusSys.GetBool(GameDataKey.IsPlaySound.ToString(), true);
        Config.isShake = PlayerGameStatusSys.GetBool(GameDataKey.IsShake.ToString(), true);
        Config.isCameraHorizontal = PlayerGameStatusSys.GetBool(GameDataKey.CameraHorizontal.ToString());
        Page14DailyMission.Init();
        OnlineRewardConfig.Download();
        gameObject.AddComponent<FingerConduct>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<LoadResourcesMoto>();
        GameObject mainCamera = new GameObject("MainCamera");
        mainCamera.tag = GameObjectTagName.CameraControl.ToString();
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraControl>().InitCameraModel(Config.isCameraHorizontal);
        ComponentFactory.Get<SoundManager>().PlayBGSound(true);
    }

    void Update()
    {
        OnlineRewardConfig.CheckDownload();
    }

    public static void PlayGame()
    {
        Config.Reset();
        if (GameConfig.Modes.CurrentType == ModeType.Gold)
        {
            // Page5ModePage loads these times and counts the gold mode's one-hour wait from them.
            Config.GoldPlayStartTime[GameConfig.Scenes.CurrentIndex] = DateTime.Now;
            PlayerGameStatusSys.Set(GameDataKey.GoldPlayStartTime.ToString(), Config.GoldPlayStartTime);
            PlayerGameStatusSys.Flush();
        }
        MessageSys.messageSys.SendMessage("ClearAllMessages");
        MessageSys.isPlayReady = true;
        UISwitcher.SwitchPage(UIPageName.Page17MainPage);
    }

    public static void StopGame()
    {
        MessageSys.isReset = true;
        Config.CurrentMode = GameMode.None;
    }
}
