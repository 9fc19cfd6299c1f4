/*
 * Shows the end-of-race result. On enable it picks the next girl image, and GameOver chooses the
 * again, failed or success panel from Config.finishStatus. For failures and successes it passes
 * the mode's result to SaveRanking, which updates the stored ranking and score and toggles the
 * new-record badge. Static fields let ShowAchievement, called without an instance, open the prompt
 * for the first achievement with RewardStatus 1 and record where Page7Achievement returns to.
 * OnBack only returns true.
 */
using UnityEngine;
using System.Collections;

public class Page7GameOver : UIPageBase {

    private int modeIndex;
    private GameObject panel;
    private GameObject btnAchievement;
    public static bool isTimeOut = false;

    /// <summary>
    /// These statics are assigned in Awake and OnEnable, and the static methods use them, so an
    /// instance must have been awakened (and enabled, for Girl) first.
    /// </summary>
    public static GameObject NewRecord;
    public static GameObject Achievement;
    public static GameObject Girl;
    
    public static Hashtable itemRewardTable;
    private static UILabel lbAchievement;


    void Awake()
    {
        NewRecord = transform.FindChild("success/hintBg/infoRightBg").gameObject;
        lbAchievement = transform.FindChild("Achievement/Label").GetComponent<UILabel>();
        btnAchievement = transform.FindChild("Achievement/BtnGet").gameObject;
        UIEventListener.Get(btnAchievement).onClick = this.AchievementClick;
        Achievement = transform.FindChild("Achievement").gameObject;
    }

    void OnEnable()
    {
        hookBackKey();
        Achievement.SetActive(false);
        // GetGirlIndex advances the shared index before the path is built, so each enable shows
        // the next of Girl1 to Girl5.
        Girl = transform.FindChild("Achievement/Message/Girls/Girl" + GetGirlIndex()).gameObject;
        modeIndex = GameConfig.Modes.CurrentIndex;
        GameOver();
    }

    void OnDisable()
    {
        unhookBackKey();
        Girl.gameObject.SetActive(false);     
        panel.SetActive(false);
    }
    /// <summary>
    /// Shows the result panel and saves the ranking and score of the finished race.
    /// </summary>
    public void GameOver()
    {
        int modeData = CurrenModeData(GameConfig.Modes.CurrentType);
        bool isTimedMode = false;

        // Status 0 only shows the "again" panel and saves nothing.
        switch (Config.finishStatus)
        {
            case 0://Continue
                panel = transform.FindChild("again").gameObject;
                break;
            case -1://Failed
                panel = transform.FindChild("failed").gameObject;
                if (GameConfig.Modes[modeIndex].TimeLimit > 0)
                {
                    isTimedMode = true;
                    modeData = 0;
                }
                // A failure is saved as ranking 4, and SaveRanking only writes when the stored
                // Ranking is at least 4.
                SaveRanking(modeData, 4, isTimedMode);              
                break;
            case 1://Suceed
                panel = transform.FindChild("success").gameObject;
                if (GameConfig.Modes[modeIndex].TimeLimit > 0)
                {
                    isTimedMode = true;
                    // Timed successes save the play time truncated to whole units, where
                    // SaveRanking's timed branch treats a smaller value as better.
                    modeData = (int)Config.currentPlayTime;
                }
                GameOverSuccess.ranking = Config.currentCupType;
                SaveRanking(modeData, Config.currentCupType, isTimedMode);              
                break;
        }       
        panel.SetActive(true); 
    }



    public static void SaveRanking(int modeData,int ranking,bool isTimedMode)
    {
        NewRecord.SetActive(false);
        // The score is only considered when the new ranking number is not larger than the stored
        // one. Timed modes record the first positive value over a stored 0, otherwise a smaller
        // value; stored 95 and new 88 is a record. Untimed modes record a larger value; stored
        // 1200 and new 1500 is a record.
        if (GameConfig.SceneMode.Current.Ranking >= ranking)
        {
            GameConfig.SceneMode.Current.Ranking = ranking;

            if (isTimedMode)
            {
                if (modeData > 0 && GameConfig.SceneMode.Current.Score == 0)
                {
                    GameConfig.SceneMode.Current.Score = modeData;
                    NewRecord.SetActive(true);
                }
                else if (GameConfig.SceneMode.Current.Score > modeData)
                {
                    GameConfig.SceneMode.Current.Score = modeData;
                    NewRecord.SetActive(true);
                }
                else
                {
                    NewRecord.SetActive(false);
                }
            }
            else
            {
                if (GameConfig.SceneMode.Current.Score < modeData)
                {
                    GameConfig.SceneMode.Current.Score = modeData;
                    NewRecord.SetActive(true);
                }
                else
                {
                    NewRecord.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Maps each mode type to its Config counter, truncating float counters and returning 0 for any
    /// other type.
    /// </summary>
    public static int CurrenModeData(ModeType mType)
    {
        if (mType == ModeType.Distance)
        {
            return (int)Config.currentPlayDistance;
        }
        else if (mType == ModeType.OverCar)
        {
            return Config.currentPlayOverCar;
        }
        else if (mType == ModeType.PerfectOverCar)
        {
            return Config.currentProfectOverCar;
        }
        else if (mType == ModeType.Score)
        {
            return (int)Config.currentPlayScore;
        }
        else if (mType == ModeType.Gold)
        {
            return Config.GoldByPlaying;
        }
        else if( mType == ModeType.Boss )
        {
            return (int)Config.currentBossDamage;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Reads the Hashtable with int keys 0 to Count-1 and stops at the first entry whose
    /// RewardStatus is 1. It then fills the prompt, stores the entry index for
    /// AchievementRewardPage and returns true; with no such entry it returns false.
    /// </summary>
    public static bool ShowAchievement( UIPageName pageAfterClosing ) {
        itemRewardTable = AchievementRewardConfig.getInstance(true).rewardTable;
        for (int i = 0; i < itemRewardTable.Count; ++i)
        {
            AchievementAttribute achievement = (AchievementAttribute)itemRewardTable[i];
            if (1 == achievement.RewardStatus)
            {
                lbAchievement.text = "[" + achievement.RewardTitle + "]";
                AchievementRewardPage.itemPosIndex = i;
                Girl.gameObject.SetActive(true);
                Page7Achievement.PageAfterClosing = pageAfterClosing;
                Achievement.SetActive(true);
                return true;
            }
        }
        return false;
    }

    public void AchievementClick(GameObject btn)
    {
        Achievement.SetActive(false);
		//Before Enter AchievementRewardPage, change the back flag..
		Page3ShowPage.showAchievement = true;
        UISwitcher.SwitchPage(UIPageName.Page3ShowPage);
        ComponentFactory.Get<SoundManager>().PlayBGSound(true);
    }

    /// <summary>
    /// Cycles 1 to 5: any value other than 5 is incremented and 5 wraps to 1, so 0 gives 1, 4 gives
    /// 5 and 5 gives 1.
    /// </summary>
    private int GetGirlIndex()
    {
        if (Config.girlIndex != 5)
        {
            Config.girlIndex++;
        }
        else
        {
            Config.girlIndex = 1;
        }
        return Config.girlIndex;
    }

    protected override bool OnBack()
    {
        return true;
    }
}
