/*
 * Drives the mode-selection page. Awake wires the continue button, caches the lock, message and
 * label objects, and makes sure the saved array of gold-play start times has one slot per scene.
 * In gold mode, Update turns the time since the current scene's recorded start into a one-hour
 * countdown label. The click handler reads that label and the lock object to decide between
 * showing a two-second hint and storing the chosen mode before switching to the begin-game page.
 */
using UnityEngine;

public class Page5ModePage : MonoBehaviour {
    private GameObject mLock;
    private GameObject msgWin;
    private UILabel lbDesc;
    private UILabel lbDownTime;
    /// <summary>
    /// Seconds left in the one-hour gold window; it is only ever shown through lbDownTime.
    /// </summary>
    private int countDown;

    /// <summary>
    /// Copied from lbDesc on every click except the countdown early return, whether or not the mode
    /// is locked.
    /// </summary>
    public static string modeDescribe = string.Empty;


    void Awake()
    {
        GameObject button = transform.FindChild("Bottom/goonGame").gameObject;
        UIEventListener.Get(button).onClick = onClickGameGoonButton;
        mLock = transform.FindChild("Content/IsCup/lock").gameObject;
        msgWin = transform.FindChild("Content/IsCup/Msg").gameObject;
        lbDesc = transform.FindChild("Content/modeDesInfo").GetComponent<UILabel>();
        lbDownTime = transform.FindChild("Content/IsCup/DownTime").GetComponent<UILabel>();

        Config.GoldPlayStartTime = PlayerGameStatusSys.Get<System.DateTime[]>( GameDataKey.GoldPlayStartTime.ToString() );
        // With nothing saved, every slot holds default(DateTime), a date far in the past, so
        // Update sees more than a day elapsed and shows no countdown.
        if ( Config.GoldPlayStartTime == null ) {
            Config.GoldPlayStartTime = new System.DateTime[GameConfig.Scenes.Count];
            PlayerGameStatusSys.Set( GameDataKey.GoldPlayStartTime.ToString(), Config.GoldPlayStartTime );
        }
        // Growing the array keeps existing start times at their indices and pads new scenes with
        // default values, so Update can index it by the current scene.
        if ( Config.GoldPlayStartTime.Length < GameConfig.Scenes.Count ) {
            System.DateTime[] olddatetime = Config.GoldPlayStartTime;
            Config.GoldPlayStartTime = new System.DateTime[GameConfig.Scenes.Count];
            olddatetime.CopyTo( Config.GoldPlayStartTime, 0 );
            PlayerGameStatusSys.Set( GameDataKey.GoldPlayStartTime.ToString(), Config.GoldPlayStartTime );
        }
    }

    void OnEnable()
    {
        // The click handler treats any non-empty label as a running countdown, so stale text must
        // not survive from an earlier visit.
        lbDownTime.text = string.Empty;
        countDown = 0;
        ComponentFactory.Get<FingerConduct>().ShowIfNecessary(6, FingerConductType.Page5Mode);
    }

    void OnDisable()
    {
        ComponentFactory.Get<FingerConduct>().Hide();
    }

    void Update()
    {
        if ( GameConfig.Modes.CurrentType == ModeType.Gold ) {
            System.TimeSpan timespan = System.DateTime.Now - Config.GoldPlayStartTime[GameConfig.Scenes.CurrentIndex];

            // TimeSpan.Hours is only the hours component, so Days is checked too; 1 day 0 hours
            // would otherwise pass. For example, 20 min 15 s elapsed gives 3600 - 1215 = 2385,
            // shown as "00:39:45" (format slot 1 is minutes, slot 0 seconds).
            if ( timespan.Hours < 1 && timespan.Days < 1 ) {
                // if time not pass one hour.
                countDown = 3600 - ( timespan.Minutes * 60 + timespan.Seconds );
                lbDownTime.text = string.Format( "00:{1:00}:{0:00}", countDown % 60, countDown / 60 );
            }
            else {
                countDown = 0;
            }

            // At one second or less the label is cleared, which also lets the next click through.
            if ( countDown <= 1 ) {
                lbDownTime.text = string.Empty;
            }
        }
        else {
            lbDownTime.text = string.Empty;
        }
    }

    void onClickGameGoonButton( GameObject button )
    {
        bool isLock = mLock.activeSelf;
        if (!isLock)
        {
            // A non-empty label means the gold hour has not elapsed, so the player gets a hint
            // that hides itself after 2 s and stays on this page.
            if( lbDownTime.text != string.Empty ) {
                msgWin.transform.FindChild( "Label" ).GetComponent<UILabel>().text = Localization.Get( "GoldPlayHint" );
                Invoke( "ShowWindowsHint", 2f );
                msgWin.SetActive( true );
                return;
            }
            int index = GameModeSelect.currentMode;
            GameConfig.Modes.CurrentIndex = index;

            // close the figner instruction mode.
            ComponentFactory.Get<FingerConduct>().CloseIfShowing();
            UISwitcher.SwitchPage(UIPageName.Page6BeginGame);
        }
        else
        {
            msgWin.transform.FindChild("Label").GetComponent<UILabel>().text =  Localization.Get("modeUnlockHint");
            msgWin.SetActive(true);
            Invoke("ShowWindowsHint", 2f);
            // In debug builds DebugChange runs 0.5 s later and hides the lock, so the next click
            // proceeds.
            if (Debug.isDebugBuild)
            {
                Invoke("DebugChange", 0.5f);
            }
        }
        modeDescribe = lbDesc.text;
        Config.competitionType = RaceCategory.Normal;
    }

    void ShowWindowsHint(){
        msgWin.SetActive(false);
    }    
    
    /// <summary>
    /// Repeats the debug-build check, appends a red note to the hint text and deactivates the lock
    /// object.
    /// </summary>
    void DebugChange()
    {
        if (Debug.isDebugBuild)
        {
            msgWin.GetComponentInChildren<UILabel>().text += "\n[ff0000]Debug版本自动解锁[-]";
            mLock.SetActive(false);
        }
    }   
}
