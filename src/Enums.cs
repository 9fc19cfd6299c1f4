/// <summary>
/// Names for pages, save keys, modes, props and other choices used across the game; several are
/// turned into strings with ToString, so a value's spelling is part of object paths and save keys.
/// </summary>
public enum UIPageName
{
    None, Page1HomePage, Page2NewbiePacks, Page3ShowPage, Page4SelectScenes, Page5ModePage, Page6BeginGame, Page7GameOver, Page7Achievement, Page10BuyMoto, Page11RefitPage, Page14DailyMission, Page17MainPage, Page18StorePage
}

public enum GameDataKey
{
    /// <summary>
    /// Save keys are the name, sometimes with a suffix such as a scene key or an index, so renaming
    /// a value stops it finding data saved under the old name.
    /// </summary>
    AwardValue, CameraHorizontal, CombeLoginTimes, CompleteDailyMissions, DailyMissionStatus, Gold, Emerald, GoldByPresent, GoldPlayStartTime, Invincible, IsFirstPlayLevel1, IsPlaySound, IsPrivilegePacks, IsShake, IsTodayFirstLottery, LetterCount, Missile, Nitrogen, PersonName, completedDay, dailyMissionDays, gainGold, seriesDays, word,
    FingerConductStep, LoginRewardDate, OnlineTime, OnlineRewardTaken, SceneUnlocked, ModeRanking, ModeScore, MotoUnlocked, AchievementTaken
}

public enum ModeType
{
    Gold, Score, Distance, OverCar, PerfectOverCar, Boss
}

public enum PropType
{
    None, Gold, Missile, Nitrogen, Invincible
}

public enum ChannelID
{
    Unknown, CT, JinLi, KuPai, MM
}

public enum FingerConductType
{
    Page3Buy, Page3Refit, Page4Scene, Page5Mode, Page6Begin
}

public enum AwardType
{
    /// <summary>
    /// Scene makes one PageAward child per name.
    /// </summary>
    Null, Good, Better, Best, Super, AcceptedSuccess
}

public enum ProductType
{
    /// <summary>
    /// ProductTable indexes its rows by this value, so the order must follow the table's.
    /// </summary>
    GiftBeginner, GiftMiddle, GiftSuper, GiftSilver
}

public enum RewardType
{
    DailyMissionReward
}

public enum VirtualCurrencyType
{
    ScenesUnlockedPur, MissilePur, NitrogenPur, InvinciblePur
}

public enum GameMode
{
    None, MainPlayMode
}

public enum RaceCategory
{
    Normal
}

public enum GameComeType
{
    Gold
}

public enum OrignalObjectName
{
    MotoAnimation
}

public enum GameObjectTagName
{
    CameraControl, MotorAI
}

public enum MethodType
{
    Get, Post
}

public enum ResourceName
{
}

public enum GlobalCacheType
{
    GameObjectCache
}
