/*
 * Drives the main bike-showcase page: Awake wires each button to a handler, and the page then
 * keeps the shown bike, the play and refit buttons and two gift panels in step with shared game
 * state. Update polls global state each frame and reacts by reloading the bike, hiding or
 * re-showing the 3D bike list, or opening the login-reward window. These are the selected bike
 * index, whether the settings or award page is open, and the pending reward count. OnEnable
 * refreshes all of this and serves one-shot static requests to open the achievement or
 * championship window. LoadAward picks up to two gift offers from a saved '#'-separated flag
 * string, and SetProps records each button's tier in btnValue for OnClickAwardButton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Page3ShowPage : MonoBehaviour
{
    /// <summary>
    /// Bike model fetched for the current index in LoadSelectMoto, which also sets its local
    /// position, rotation and scale.
    /// </summary>
    GameObject moto;
    GameObject Setting;
    GameObject playButton;
    GameObject refitButton;
    GameObject motoList;
    GameObject Award;
    GameObject gameChampionship;
    /// <summary>
    /// Set the first time the settings page is seen active in Update.
    /// </summary>
    bool isSettingShown;
    /// <summary>
    /// Indices into GameConfig.Motos whose Unlocked flag is true, rebuilt from scratch by
    /// LoadUnLockList; OnDisable hides the bikes only when this list is non-empty.
    /// </summary>
    List<int> unLockedMotoIndexList = new List<int>();
    /// <summary>
    /// True while the award page is active; the frame on which it flips back to false runs the
    /// return handling in Update exactly once.
    /// </summary>
    bool isAward; //是否领取奖励

    private string awardValue = string.Empty; //获奖情况

    /// <summary>
    /// Element 0 holds the tier name for BtnGift and element 1 for BtnGoodGift. LoadAward replaces
    /// the array, so a panel that SetProps did not fill leaves its entry null.
    /// </summary>
    private string[] btnValue = new string[2];

    /// <summary>
    /// Starts at -1 so the first Update sees a difference from any real bike index and loads the
    /// bike.
    /// </summary>
    int oldSelectIndex = -1;

    /// <summary>
    /// Login rewards plus online rewards, plus one if today's lottery has not been drawn; computed
    /// in LoadShowPrompt.
    /// </summary>
    int rewardsCount;
    /// <summary>
    /// The count for which the reward window was last opened automatically, so one count does not
    /// reopen the window every frame.
    /// </summary>
    int lastRewardsCount;
    /// <summary>
    /// Time.time at the last recount that found rewards; the automatic opening waits 0.5 s after
    /// it.
    /// </summary>
    float acceptTime;
    /// <summary>
    /// Last answer from NetService.IsNetReachable; false until the first callback arrives.
    /// </summary>
    Boolean isNetOK;
    private GameObject loginAwardsWindow;

    private GameObject achievementWindow;

    /// <summary>
    /// One-shot request read and cleared in OnEnable to open the achievement window on arrival.
    /// </summary>
    public static Boolean showAchievement;

    /// <summary>
    /// One-shot request read and cleared in OnEnable to reopen the championship with its
    /// Win5GameCome window.
    /// </summary>
    public static Boolean isComptionAgain;

    /// <summary>
    /// Static so ShowTip can be static; it is assigned in Awake, so ShowTip works only after an
    /// instance of this page has woken.
    /// </summary>
    private static GameObject tipMsg = null;

    void Awake()
    {
        // Registers this instance with ComponentFactory, the same lookup the page uses to reach
        // FingerConduct.
        ComponentFactory.Register(this);

        // The achievement page is a sibling under the parent, while the login-award window is a
        // child of this page.
        achievementWindow = transform.parent.FindChild("Page13Achievement").gameObject;
        loginAwardsWindow = transform.FindChild("LoginAwardsWindow").gameObject;

        GameObject button = transform.FindChild("GamePlayButton").gameObject;
        UIEventListener.Get(button).onClick = onClickGamePlayButton;

        button = transform.FindChild("ShowMotoButton").gameObject;
        UIEventListener.Get(button).onClick = onClickShowMotoButton;

        button = transform.FindChild("ShowRefitButton").gameObject;
        UIEventListener.Get(button).onClick = onClickShowRefitButton;

        button = transform.FindChild("ChampionButton").gameObject;
        UIEventListener.Get(button).onClick = onClickChampionButton;

        button = transform.FindChild("ShowMallButton").gameObject;
        UIEventListener.Get(button).onClick = onClickShowMallButton;

        button = transform.FindChild("RankingButton").gameObject;
        UIEventListener.Get(button).onClick = onClickRankingButton;

        button = transform.FindChild("AchievementButton").gameObject;
        UIEventListener.Get(button).onClick = onClickAchievementButton;

        button = transform.FindChild("RewardButton").gameObject;
        UIEventListener.Get(button).onClick = onClickRewardButton;

        // Both gift buttons share OnClickAwardButton, which tells them apart by GameObject name.
        button = transform.FindChild ("ShowFirstPayAward/BtnGift").gameObject;
        UIEventListener.Get (button).onClick = OnClickAwardButton;

        button = transform.FindChild ("ShowGoodAward/BtnGoodGift").gameObject;
        UIEventListener.Get (button).onClick = OnClickAwardButton;

        button = transform.FindChild ("TelNumberButton").gameObject;
        UIEventListener.Get (button).onClick = OnClickTelButton;

        Setting = transform.parent.FindChild("TitleMenuButton/SettingPage").gameObject;
        Award = transform.parent.FindChild("PageAward").gameObject;
        refitButton = transform.FindChild("ShowRefitButton").gameObject;
        playButton = transform.FindChild("GamePlayButton").gameObject;
        gameChampionship = transform.FindChild ("Championship").gameObject;

        tipMsg = transform.FindChild ("Tip").gameObject;

        // Cached here, though Update and the other methods go through LoadResourcesMoto.motoList
        // directly.
        motoList = LoadResourcesMoto.motoList.gameObject;
    }

    void Start()
    {
        // LoadSelectMoto calls LoadUnLockList itself, so the list is rebuilt twice here.
        LoadUnLockList();
        LoadSelectMoto();
    }

    void Update()
    {
        // The online-reward config is parsed once, on the first frame after its download finishes;
        // hasLoaded stops any repeat.
        if (OnlineRewardConfig.hasDownloaded && !OnlineRewardConfig.hasLoaded)
        {
            OnlineRewardConfig.ParseXml();
            OnlineRewardConfig.hasLoaded = true;
        }
        //是否选择摩托
        if (oldSelectIndex != GameConfig.Motos.CurrentIndex)
        {
            // A bike change made elsewhere is detected by polling: the new index is stored first,
            // then the bikes are reloaded and LoadSelectMoto shows the chosen one.
            oldSelectIndex = GameConfig.Motos.CurrentIndex;

            LoadResourcesMoto.GetAllMoto();

            LoadResourcesMoto.SetShow(false);
            LoadSelectMoto();
        }
        // While the settings page is open, the 3D bike list is hidden so it does not draw over it.
        // Because isSettingShown is never reset, the list is re-shown every frame after settings has
        // been opened once.
        if (Setting.activeSelf) //判断设置界面是否存在
        {
            isSettingShown = true;
            LoadResourcesMoto.motoList.SetActive(false);
        }
        else if (isSettingShown && !Setting.activeSelf)
        {
            LoadResourcesMoto.motoList.SetActive(true);
        }
        // The bike list is hidden for as long as the award page is open.
        if (Award.activeSelf) //切换mode界面
        {
            isAward = true;
            LoadResourcesMoto.GetAllMoto();
            LoadResourcesMoto.motoList.SetActive(false);
        }
        else if (isAward && !Award.activeSelf) //返回界面
        {
            isAward = false;
            LoadResourcesMoto.SetShow(false);
            LoadResourcesMoto.motoList.SetActive(true);
            // On return from the award page, a successful bike purchase with a valid index reopens
            // the award page in AcceptedSuccess mode before the bike and gifts are reloaded.
            if (Config.successBuyMoto&&Config.successBuyMotoIndex!=-1)
            {
                Config.CurrentAwardType = AwardType.AcceptedSuccess;
                transform.parent.FindChild("PageAward").GetComponent<PageAward>().ShowAward();
            }
            LoadSelectMoto();
            LoadAward();
        }
     //   如果有礼物数大于0,且提示已显示0.5秒 自动触发领取礼物
        if ( rewardsCount>0 && rewardsCount!= lastRewardsCount&& 
            Time.time>=acceptTime+0.5f&&
            !achievementWindow.activeSelf && 
            !ComponentFactory.Get<FingerConduct>().IsShowing())
        {
            lastRewardsCount = rewardsCount;
            onClickRewardButton(null);
        }


        // Other code raises updateRewardCount to ask for a recount; the flag is cleared only after
        // LoadShowPrompt has run.
        if (Config.RewardDataConfig.updateRewardCount)
        {
            LoadShowPrompt();
            Config.RewardDataConfig.updateRewardCount = false;
        }
    }

    void OnEnable()
    {
        // The reachability check is asynchronous: isNetOK changes only when netCallback runs, so a
        // click right after entry may still see the old value.
        NetService.IsNetReachable(netCallback);

        LoadUnLockList();
        LoadAward();
        LoadSelectMoto();
        LoadShowPrompt();
        // The championship is hidden on every entry and reopened only through isComptionAgain.
        gameChampionship.SetActive (false);

        // showAchievement wins if both flags are set; only that one is cleared, so isComptionAgain
        // stays set for a later enable.
        if (showAchievement) {
            showAchievement = false;
            onClickAchievementButton(null);
            ComponentFactory.Get<FingerConduct>().Hide();
        } else if (isComptionAgain) {
            isComptionAgain = false;
            gameChampionship.SetActive (true);
            GameChampionship.showWindows("Win5GameCome",true);
            ComponentFactory.Get<FingerConduct>().Hide();
        }
    }

    void OnDisable()
    {
        // Bikes are hidden only when at least one bike is unlocked.
        if (unLockedMotoIndexList.Count > 0)
        {
            LoadResourcesMoto.SetShow(false);
        }

        ComponentFactory.Get<FingerConduct>().Hide();
        // Closes the award and phone-number pages, which are siblings of this page, so they do not
        // stay open over the next page.
        transform.parent.FindChild("PageAward").gameObject.SetActive(false);
        transform.parent.FindChild("TelNumberPage").gameObject.SetActive(false);
    }
    void onClickGamePlayButton(GameObject button)
    {
        UISwitcher.SwitchPage(UIPageName.Page4SelectScenes);
    }
    void onClickShowMotoButton(GameObject button)
    {
        ComponentFactory.Get<FingerConduct>().CloseIfShowing();
        UISwitcher.SwitchPage(UIPageName.Page10BuyMoto);
    }

    void onClickShowRefitButton(GameObject button)
    {
        ComponentFactory.Get<FingerConduct>().CloseIfShowing();
        UISwitcher.SwitchPage(UIPageName.Page11RefitPage);
    }

    void onClickShowMallButton(GameObject button)
    {
        UISwitcher.SwitchPage(UIPageName.Page18StorePage);
    }
    void onClickChampionButton(GameObject button)
    {
        // When FingerConduct reports HasNotShowing(11), the championship stays closed and the
        // TipMsg1 tip is shown instead.
        if (ComponentFactory.Get<FingerConduct>().HasNotShowing(11)) {
            ShowTip (Localization.Get ("TipMsg1"));

        }else{
            ComponentFactory.Get<FingerConduct>().CloseIfShowing();
            gameChampionship.SetActive(true);
        }
    }

    void onClickRankingButton(GameObject button)
    {
        // Checks run in order: the guide state, then the network, then a saved non-empty
        // PersonName; only when all pass does the ranking view open.
        if (ComponentFactory.Get<FingerConduct>().HasNotShowing(11)) {
            ShowTip (Localization.Get ("TipMsg1"));

        }else
        if (isNetOK) {
            if (!PlayerGameStatusSys.GetString (GameDataKey.PersonName.ToString (), string.Empty).Equals (string.Empty)) {
                ComponentFactory.Get<FingerConduct> ().Hide ();
                transform.FindChild ("RankingView").gameObject.SetActive (true);
            } else {
                ShowTip (Localization.Get ("TipMsg2"));
            }
        } else {
            ShowTip (Localization.Get ("NetworkAgain"));
            // A failed network check starts a new one, so a later click can succeed once the
            // callback reports true.
            NetService.IsNetReachable (netCallback);
        }
    }

    void netCallback( Boolean isOk)
    {
        isNetOK = isOk;

    }

    /// <summary>
    /// The guide is hidden before the window opens so that it does not draw over it.
    /// </summary>
    void onClickAchievementButton(GameObject button)
    {
        ComponentFactory.Get<FingerConduct>().Hide();
        achievementWindow.SetActive(true);
    }

    void onClickRewardButton(GameObject button)
    {
        ComponentFactory.Get<FingerConduct>().Hide();
        loginAwardsWindow.SetActive(true);
    }

    // 电话奖励
    void OnClickTelButton(GameObject button)
    {
        ComponentFactory.Get<FingerConduct>().Hide();
        transform.parent.FindChild("TelNumberPage").gameObject.SetActive(true);
    }

    void LoadShowPrompt()
    {
        // Example: 1 login reward, 2 online rewards and a lottery last drawn yesterday give
        // rewardsCount 4. The DateTime.MinValue default makes a player who never drew count as
        // having one pending draw.
        int achievementCount = RewardNumPrompt.getAchievementRewardNum();

        rewardsCount = RewardNumPrompt.getLoginRewardNum() + RewardNumPrompt.getOnlneRewardNum();

        System.DateTime lastLotteryDate = PlayerGameStatusSys.Get ( GameDataKey.IsTodayFirstLottery.ToString() , System.DateTime.MinValue);

        if (lastLotteryDate.Date != DateTime.Now.Date)
        {//如果不是今日第一次抽奖
            rewardsCount += 1;
        }


        if (achievementCount != 0)
        {
            // The achievement badge shows its own count and is left out of rewardsCount.
            transform.FindChild("AchievementButton/Prompt").gameObject.SetActive(true);
            transform.FindChild("AchievementButton/Prompt/Label").GetComponent<UILabel>().text = achievementCount.ToString();
        }
        else
        {
            transform.FindChild("AchievementButton/Prompt").gameObject.SetActive(false);
        }

        if (rewardsCount != 0)
        {
            // acceptTime is reset at each non-zero recount, which restarts the 0.5 s wait in
            // Update.
            acceptTime = Time.time;
            transform.FindChild("RewardButton/Prompt").gameObject.SetActive(true);
            transform.FindChild("RewardButton/Prompt/Label").GetComponent<UILabel>().text = rewardsCount.ToString();
        }
        else
        {
            transform.FindChild("RewardButton/Prompt").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 加载解锁摩托列表
    /// </summary>
    void LoadUnLockList()
    {
        // Cleared first so that repeated calls do not add duplicate indices.
        unLockedMotoIndexList.Clear();
        for (int i = 0; i < GameConfig.Motos.Count; i++)
        {
            if (GameConfig.Motos[i].Unlocked)
            {
                unLockedMotoIndexList.Add(i);
            }
        }
    }

    void LoadSelectMoto()
    {
        LoadUnLockList();

        // The current bike counts as usable only if its index is in the unlocked list; otherwise
        // the play and refit buttons are disabled and the purchase guide is offered.
        if (unLockedMotoIndexList.IndexOf(GameConfig.Motos.CurrentIndex) != -1)
        {
            // Guide hints are suppressed while the achievement window is open, in both branches.
            if (! achievementWindow.activeSelf) {
                ComponentFactory.Get<FingerConduct> ().ShowIfNecessary (12, FingerConductType.Page3Refit);
            }
            playButton.transform.FindChild ("PlayFlashSprite").GetComponent<Animator> ().enabled = true;
            refitButton.GetComponent<UIButton>().isEnabled = true;
            playButton.GetComponent<UIButton>().isEnabled = true;

            moto = LoadResourcesMoto.GetMoto(GameConfig.Motos.CurrentIndex);

            // Bike index 4 gets its own local position; rotation and scale are the same as for
            // every other bike.
            if (GameConfig.Motos.CurrentIndex == 4)
            {
                moto.transform.localPosition = new Vector3(-32.33101f, -214.0397f, -11.34998f);
                moto.transform.localRotation = new Quaternion(-21.62692f, 4.679023f, -2.929321f, 180f);
                moto.transform.localScale = new Vector3(186.7059f, 186.7059f, 186.7059f);
            }
            else
            {
                moto.transform.localPosition = new Vector3(-32.33103f, -223.5898f, -33.29999f);
                moto.transform.localRotation = new Quaternion(-21.62692f, 4.679023f, -2.929321f, 180f);
                moto.transform.localScale = new Vector3(186.7059f, 186.7059f, 186.7059f);
            }

        }
        else
        {
            playButton.transform.FindChild ("PlayFlashSprite").GetComponent<Animator> ().enabled = false;
            refitButton.GetComponent<UIButton>().isEnabled = false;
            playButton.GetComponent<UIButton>().isEnabled = false;

            if (! achievementWindow.activeSelf) {
                ComponentFactory.Get<FingerConduct> ().ShowIfNecessary (2, FingerConductType.Page3Buy);
            }
        }
    }

    void LoadAward ()
    {
        // Stored as '#'-separated flags, one per gift tier from 0 to 4.
        awardValue = PlayerGameStatusSys.GetString(GameDataKey.AwardValue.ToString ());

        // All panels and gift icons are hidden first, so only what SetProps turns on below stays
        // visible.
        transform.FindChild ("ShowFirstPayAward").gameObject.SetActive (false);
        transform.FindChild ("ShowGoodAward").gameObject.SetActive (false);
        transform.FindChild ("ShowFirstPayAward/BtnGift/Gift1").gameObject.SetActive (false);
        transform.FindChild ("ShowFirstPayAward/BtnGift/Gift2").gameObject.SetActive (false);
        transform.FindChild ("ShowFirstPayAward/BtnGift/Gift3").gameObject.SetActive (false);
        transform.FindChild ("ShowFirstPayAward/BtnGift/Gift4").gameObject.SetActive (false);
        transform.FindChild ("ShowFirstPayAward/BtnGift/Gift5").gameObject.SetActive (false);
        transform.FindChild ("ShowGoodAward/BtnGoodGift/Gift1").gameObject.SetActive (false);
        transform.FindChild ("ShowGoodAward/BtnGoodGift/Gift2").gameObject.SetActive (false);
        transform.FindChild ("ShowGoodAward/BtnGoodGift/Gift3").gameObject.SetActive (false);
        transform.FindChild ("ShowGoodAward/BtnGoodGift/Gift4").gameObject.SetActive (false);
        transform.FindChild ("ShowGoodAward/BtnGoodGift/Gift5").gameObject.SetActive (false);

        btnValue = new string[2];

        // A missing value is replaced by five "0" flags and saved at once.
        if (string.IsNullOrEmpty(awardValue))
        {
            awardValue = "0#0#0#0#0";
            PlayerGameStatusSys.SetString(GameDataKey.AwardValue.ToString(), awardValue);
            PlayerGameStatusSys.Flush();
        }

        // A four-field value gets a fifth "0" flag in memory only; the padded form is not saved
        // here.
        if (awardValue.Split('#').Length == 4)
        {
            awardValue += "#0";
        }

        string[] awardFlags = awardValue.Split('#');
        int slot = 0;
        // Each "0" flag offers tier i unless the bike tied to it is already unlocked: tier 1 to
        // Motos[2], tier 2 to Motos[3], tier 3 to Motos[4]. Any other flag value skips the tier,
        // and only the first two offers are used. Example: "1#0#0#0#0" with only Motos[2] unlocked
        // puts tier 2 in slot 1 and tier 3 in slot 2, and tier 4 is dropped.
        for (int i = 0; i < awardFlags.Length; i++)
        {
            if (slot < 2)
            {
                if (awardFlags[i] == "0")
                {
                    if (i == 1 && GameConfig.Motos[2].Unlocked)
                    {
                        continue;
                    }
                    else if (i == 2 && GameConfig.Motos[3].Unlocked)
                    {
                        continue;
                    }
                    else if (i == 3 && GameConfig.Motos[4].Unlocked)
                    {
                        continue;
                    }
                    else
                    {
                        slot++;
                        SetProps(i, slot);
                    }
                }
            }
        }
    }

    /// <summary>
    /// tier is the gift tier, 0 to 4. slot 1 means the first-pay panel and slot 2 the good-gift
    /// panel.
    /// </summary>
    void SetProps(int tier, int slot)
    {
        // Slot values other than 1 or 2 and tiers outside 0 to 4 change nothing.
        if (slot == 1)
        {
            if (tier == 0)
            {
                // These strings are the only link to OnClickAwardButton and must match the names
                // it compares against. Tier 0 uses the localized FirstPayAward label, while the
                // other tiers take the name of their gift product.
                btnValue[0] = "FIRST";

                transform.FindChild("ShowFirstPayAward").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Gift1").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Label").GetComponent<UILabel>().text = Localization.Get("FirstPayAward");
            }
            else if (tier == 1)
            {
                btnValue[0] = "GOOD";

                transform.FindChild("ShowFirstPayAward").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Gift2").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Label").GetComponent<UILabel>().text = GameConfig.Products[ProductType.GiftBeginner].Name;
            }
            else if (tier == 2)
            {
                btnValue[0] = "BETTER";

                transform.FindChild("ShowFirstPayAward").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Gift3").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Label").GetComponent<UILabel>().text = GameConfig.Products[ProductType.GiftMiddle].Name;
            }
            else if (tier == 3)
            {
                btnValue[0] = "BEST";

                transform.FindChild("ShowFirstPayAward").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Gift4").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Label").GetComponent<UILabel>().text = GameConfig.Products[ProductType.GiftSuper].Name;
            }
            else if (tier == 4)
            {
                btnValue[0] = "SUPER";

                transform.FindChild("ShowFirstPayAward").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Gift5").gameObject.SetActive(true);
                transform.FindChild("ShowFirstPayAward/BtnGift/Label").GetComponent<UILabel>().text = GameConfig.Products[ProductType.GiftSilver].Name;
            }
        }

        if (slot == 2)
        {
            if (tier == 0)
            {
                btnValue[1] = "FIRST";

                transform.FindChild("ShowGoodAward").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Gift1").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Label").GetComponent<UILabel>().text = Localization.Get("FirstPayAward");
            }
            else if (tier == 1)
            {
                btnValue[1] = "GOOD";

                transform.FindChild("ShowGoodAward").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Gift2").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Label").GetComponent<UILabel>().text = GameConfig.Products[ProductType.GiftBeginner].Name;
            }
            else if (tier == 2)
            {
                btnValue[1] = "BETTER";

                transform.FindChild("ShowGoodAward").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Gift3").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Label").GetComponent<UILabel>().text = GameConfig.Products[ProductType.GiftMiddle].Name;
            }
            else if (tier == 3)
            {
                btnValue[1] = "BEST";

                transform.FindChild("ShowGoodAward").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Gift4").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Label").GetComponent<UILabel>().text = GameConfig.Products[ProductType.GiftSuper].Name;
            }
            else if (tier == 4)
            {
                btnValue[1] = "SUPER";

                transform.FindChild("ShowGoodAward").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Gift5").gameObject.SetActive(true);
                transform.FindChild("ShowGoodAward/BtnGoodGift/Label").GetComponent<UILabel>().text = GameConfig.Products[ProductType.GiftSilver].Name;
            }
        }
    }

    void OnClickAwardButton(GameObject btn)
    {
        // The clicked button's name picks which btnValue entry is read.
        if (btn.name == "BtnGift")
        {
            if (btnValue[0] == "FIRST")
            {
                // FIRST maps to AwardType.Null.
                Config.CurrentAwardType = AwardType.Null;
            }
            else if (btnValue[0] == "GOOD")
            {
                Config.CurrentAwardType = AwardType.Good;
            }
            else if (btnValue[0] == "BETTER")
            {
                Config.CurrentAwardType = AwardType.Better;
            }
            else if (btnValue[0] == "BEST")
            {
                Config.CurrentAwardType = AwardType.Best;
            }
            else if (btnValue[0] == "SUPER")
            {
                Config.CurrentAwardType = AwardType.Super;
            }
        }
        else if (btn.name == "BtnGoodGift")
        {
            // If the entry is null or unmatched, CurrentAwardType keeps its previous value, and
            // the award page is still opened below.
            if (btnValue[1] == "FIRST")
            {
                Config.CurrentAwardType = AwardType.Null;
            }
            else if (btnValue[1] == "GOOD")
            {
                Config.CurrentAwardType = AwardType.Good;
            }
            else if (btnValue[1] == "BETTER")
            {
                Config.CurrentAwardType = AwardType.Better;
            }
            else if (btnValue[1] == "BEST")
            {
                Config.CurrentAwardType = AwardType.Best;
            }
            else if (btnValue[1] == "SUPER")
            {
                Config.CurrentAwardType = AwardType.Super;
            }
        }

        transform.parent.FindChild("PageAward").GetComponent<PageAward>().ShowAward();
    }

    public static void ShowTip(string msg) {
        
        // Static so other pages can show a tip; the message goes into the Anim/Label child of the
        // Tip object.
        tipMsg.transform.FindChild ("Anim/Label").GetComponent<UILabel> ().text =  msg;

        tipMsg.SetActive (true);

    }
}
