/*
 * Builds the whole scene in code before any input is read: GameControl and the MessageSys prompt
 * objects first, then an inactive UIRoot whose Camera/Pages tree holds every object the page
 * scripts find by path, with their components and labels. Child walks or creates a slash path and
 * adds components to its last object; Children and Hidden apply it to lists of paths; Hide
 * deactivates an object and returns it, so calls nest. Some steps read objects made earlier, so
 * the order of the sections matters.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene as the host builds it: the start object, then the UI root with every object the
/// scripts look up by path, with no positions and no art.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Shorthands passed to Child and to the Children overload that adds one component type to each
    /// path.
    /// </summary>
    static readonly Type Label = typeof(UILabel), Sprite = typeof(UISprite), Button = typeof(UIButton);

    public static GameObject Build()
    {
        // GameControl's Awake adds FingerConduct, SoundManager, LoadResourcesMoto and a camera, so
        // those exist before UIRoot wakes.
        new GameObject("GameControl").AddComponent<GameControl>();
        // Every public GUITexture field of MessageSys gets a hidden prompt object whose clip lasts
        // 5 seconds, longer than any duration MessageSys times, so each clip is still playing when
        // its prompt is stopped.
        Prompts(new GameObject("Messages").AddComponent<MessageSys>(), 5f);

        // Built inactive and shown at the end, so every script wakes up with its scene in place.
        GameObject root = new GameObject("UIRoot");
        root.SetActive(false);
        root.AddComponent<UISwitcher>();
        Child(root, "Camera", typeof(Camera));
        GameObject pages = Child(root, "Camera/Pages");

        GameObject title = Child(pages, "TitleMenuButton", typeof(TitleMenuButton));
        // The prefix joins each path, so this makes TitleButton/BackButton and so on, creating
        // shared parents such as DiamondButton/Diamond once.
        Children(title, "TitleButton/", "BackButton", "SettingButton", "CupButton/Cup/Star", "DiamondButton/Diamond/Star1", "DiamondButton/Diamond/Star2", "GoldButton/Diamond/Star");
        Children(title, "TitleButton/", Label, "CupButton/Label", "DiamondButton/Label", "GoldButton/Label");
        Hide(Child(title, "SettingPage"));

        foreach (UIPageName name in Enum.GetValues(typeof(UIPageName)))
        {
            if (name != UIPageName.None)
            {
                // A page whose name matches a class in the assembly holding UISwitcher gets that
                // component; any other name gives a bare object. Every page starts hidden.
                Type type = typeof(UISwitcher).Assembly.GetType(name.ToString());
                Hide(type == null ? Child(pages, name.ToString()) : Child(pages, name.ToString(), type));
            }
        }
        // These names are not UIPageName values, so Program's screen listing reports them as
        // objects shown over the page, not as the page.
        Hidden(pages, "Page13Achievement", "TelNumberPage", "ChampionshipGameOver");
        GameObject award = Hide(Child(pages, "PageAward", typeof(PageAward)));
        foreach (AwardType type in Enum.GetValues(typeof(AwardType)))
        {
            Child(award, type.ToString());
        }
        Hide(Child(pages, "PagePrivilegePacks", typeof(PagePrivilegePacks)));
        Child(pages, "PagePrivilegePacks/Label", Label);
        Child(pages, "PagePrivilegePacks/Close");

        Child(pages, "Page1HomePage/StartButton");

        GameObject page = Child(pages, "Page3ShowPage");
        Children(page, "", "ShowMotoButton", "ChampionButton", "ShowMallButton", "RankingButton", "AchievementButton", "RewardButton", "TelNumberButton");
        Children(page, "", Button, "GamePlayButton", "ShowRefitButton");
        Child(page, "GamePlayButton/PlayFlashSprite", typeof(Animator));
        Children(page, "", Label, "AchievementButton/Prompt/Label", "RewardButton/Prompt/Label", "ShowFirstPayAward/BtnGift/Label", "ShowGoodAward/BtnGoodGift/Label", "Tip/Anim/Label");
        for (int i = 1; i <= 5; i++)
        {
            Children(page, "", "ShowFirstPayAward/BtnGift/Gift" + i, "ShowGoodAward/BtnGoodGift/Gift" + i);
        }
        // The animation event calls a method named Close on the Tip object's components when the
        // 1.5-second clip ends.
        AnimationClip hint = new AnimationClip { length = 1.5f };
        hint.AddEvent(new AnimationEvent { functionName = "Close", time = hint.length });
        Child(page, "Tip", typeof(UIHintEvent), typeof(Animation)).animation.clip = hint;
        Hidden(page, "LoginAwardsWindow", "RankingView", "Tip");
        // Championship is hidden, and so is its Win5GameCome window, which
        // GameChampionship.showWindows finds by that name.
        Hide(Child(Hide(Child(page, "Championship", typeof(GameChampionship))), "Win5GameCome"));

        page = Child(pages, "Page4SelectScenes");
        Children(page, "UnLockScenes/", "Unlock/BtnCurr", "Unlock/BtnAll", "UnLockBg/btnClose");
        Child(page, "UnLockScenes/Unlock/Desc/SpriteCurr/Label", Label);
        Hidden(page, "UnLockScenes", "MsgInfo");
        // One button per scene row, BtnScenes1 to BtnScenes4 for the four scenes, each with a lock
        // and its CupCount and GoldCount labels.
        for (int i = 1; i <= GameConfig.Scenes.Count; i++)
        {
            Child(page, "Scenes/BtnScenes" + i + "/lock");
            Children(page, "Scenes/BtnScenes" + i + "/UnLockCondition/", Label, "CupCount", "GoldCount");
        }

        page = Child(pages, "Page5ModePage");
        Children(page, "", "Bottom/goonGame", "Content/IsCup/lock");
        Child(page, "Content/IsCup/Sprite", Sprite);
        Children(page, "Content/", Label, "modeDesInfo", "IsCup/DownTime", "IsCup/Msg/Label", "modeName", "First", "Second", "Third", "Record", "Title");
        Hide(Child(page, "Content/IsCup/Msg"));
        // The selector's labels are set by hand below, after the Children call above has made
        // them; with that order changed FindChild would return null and GetComponent would throw.
        GameModeSelect select = Child(page, "Content/ModeView/ModeSelect", typeof(GameModeSelect)).GetComponent<GameModeSelect>();
        GameObject grid = Child(select.gameObject, "Grid", typeof(UIWrapContent), typeof(UICenterOnChild));
        // Sprite0 to Sprite5, one per mode row, each draggable inside the wrap grid.
        for (int i = 0; i < GameConfig.Modes.Count; i++)
        {
            Child(grid, "Sprite" + i, typeof(UIDragScrollView));
            Child(grid, "Sprite" + i + "/Sprite", Sprite);
        }
        Transform content = page.transform.FindChild("Content");
        select.lbDescName = content.FindChild("modeName").GetComponent<UILabel>();
        select.lbDescInfo = content.FindChild("modeDesInfo").GetComponent<UILabel>();
        select.lbFirst = content.FindChild("First").GetComponent<UILabel>();
        select.lbSecond = content.FindChild("Second").GetComponent<UILabel>();
        select.lbThird = content.FindChild("Third").GetComponent<UILabel>();
        select.lbRecord = content.FindChild("Record").GetComponent<UILabel>();
        select.lbTitle = content.FindChild("Title").GetComponent<UILabel>();
        // The arrows reach the selector only through SendMessage, by the method names modeLeft and
        // modeRight.
        UIEventListener.Get(Child(page, "Content/ArrowLeft")).onClick = go => select.SendMessage("modeLeft");
        UIEventListener.Get(Child(page, "Content/ArrowRight")).onClick = go => select.SendMessage("modeRight");

        page = Child(pages, "Page6BeginGame");
        Children(page, "", "Bottom/ChangeMoto", "Bottom/StartGame", "BuyPrivilegePacks/Text", "CenterButton/LeftButton", "CenterButton/RightButton", "StageProperty/Ability");
        // Props1 to Props3 with their buy, info and name labels, and the three attribute labels.
        for (int i = 1; i <= 3; i++)
        {
            Children(page, "StageProperty/Props" + i + "/", Label, "Buy" + i + "/Label", "Info", "Props/Label", "Props/Name");
            Child(page, "MotoSkill/AttributeBg/Sprite" + i + "/Label", Label);
        }

        page = Child(pages, "Page7GameOver");
        Hide(Child(page, "success", typeof(GameOverSuccess)));
        Child(page, "success/Cup", Sprite);
        Children(page, "", "success/hintBg/infoRightBg", "Achievement/BtnGet");
        Child(page, "Achievement/Label", Label);
        for (int i = 1; i <= 5; i++)
        {
            Hide(Child(page, "Achievement/Message/Girls/Girl" + i));
        }
        Hidden(page, "failed", "again", "Achievement");

        Child(pages, "Page7Achievement/Close");

        // Found after the page loop, which gave Page14DailyMission its component when the class
        // was found by name; each public field is then filled by its type.
        Page14DailyMission daily = pages.transform.FindChild("Page14DailyMission").GetComponent<Page14DailyMission>();
        foreach (FieldInfo f in typeof(Page14DailyMission).GetFields())
        {
            object value = new GUIStyle();
            if (f.FieldType == typeof(Font))
            {
                value = new Font();
            }
            else if (f.FieldType == typeof(Texture))
            {
                // Texture fields get blank textures sized by name: secondBg 1280x720, dialogBg
                // 640x400, any name starting with fiveDay 320x120, every other 160x60. Fields that
                // are neither Font nor Texture keep the new GUIStyle.
                value = f.Name == "secondBg" ? new Texture2D(1280, 720) : f.Name == "dialogBg" ? new Texture2D(640, 400) : f.Name.StartsWith("fiveDay") ? new Texture2D(320, 120) : new Texture2D(160, 60);
            }
            f.SetValue(daily, value);
        }

        page = Child(pages, "Page17MainPage");
        Child(page, "PauseButton");
        Hide(Child(page, "GamePause", typeof(GamePause)));
        foreach (string path in new[] { "PauseInfo/btnContinue", "PauseInfo/btnRestart", "PauseSetting/sound", "PauseSetting/perspective", "PauseSetting/shock", "PauseSetting/selectHome" })
        {
            Child(page, "GamePause/" + path, Button);
            Child(page, "GamePause/" + path + "/Sprite", Sprite);
        }
        GUITipMessage tip = Child(page, "Tip", typeof(GUITipMessage)).GetComponent<GUITipMessage>();
        // The tip textures come from prefabs loaded from Resources, not from objects in this
        // scene.
        tip.letterTexture = ((GameObject)Resources.Load("HintMessage/LetterTip")).GetComponent<GUITexture>();
        tip.dailyMissionCompleteTexture = ((GameObject)Resources.Load("HintMessage/MissionTip")).GetComponent<GUITexture>();
        Child(page, "Sounds", typeof(BgSoundSys));
        Children(page, "Sounds/", typeof(AudioSource), "goldSource", "letterSource", "overCarSource", "GameOver");

        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// The object at path under parent, creating the missing parts; the components go on the last.
    /// </summary>
    public static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        // Each slash-separated part is looked up under the current transform and made when
        // missing, so paths shared with earlier calls reuse their objects: Content/IsCup/Sprite
        // after Content/IsCup/lock adds only Sprite.
        Transform t = parent.transform;
        foreach (string part in path.Split('/'))
        {
            Transform next = t.FindChild(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.parent = t;
            }
            t = next;
        }
        // Components are added on every call, even when the object already existed.
        foreach (Type type in components)
        {
            t.gameObject.AddComponent(type);
        }
        return t.gameObject;
    }

    static void Children(GameObject parent, string prefix, params string[] paths)
    {
        foreach (string path in paths)
        {
            Child(parent, prefix + path);
        }
    }

    static void Children(GameObject parent, string prefix, Type type, params string[] paths)
    {
        foreach (string path in paths)
        {
            Child(parent, prefix + path, type);
        }
    }

    static void Hidden(GameObject parent, params string[] paths)
    {
        foreach (string path in paths)
        {
            Hide(Child(parent, path));
        }
    }

    /// <summary>
    /// Returns its argument so it can wrap a Child call or another Hide.
    /// </summary>
    static GameObject Hide(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each GUITexture field gets a hidden object with a GUITexture and an Animation whose clip
    /// lasts the given seconds.
    /// </summary>
    static void Prompts(MonoBehaviour owner, float length)
    {
        foreach (FieldInfo f in owner.GetType().GetFields())
        {
            if (f.FieldType == typeof(GUITexture))
            {
                GameObject go = Hide(Child(owner.gameObject, f.Name, typeof(GUITexture), typeof(Animation)));
                // The clip only sets a length; MessageSys clones this object in its Start and
                // times each prompt itself. GetFields returns public fields only, so only public
                // GUITexture fields get prompts.
                go.animation.clip = new AnimationClip { length = length };
                f.SetValue(owner, go.GetComponent<GUITexture>());
            }
        }
    }
}
