/*
 * Drives the mode carousel on the mode select page. The selected index is kept in the static
 * currentMode and copied to and from GameConfig.Modes.CurrentIndex. Moving left or right wraps
 * around and recentres the scroll view. After each move, InfoShow rewrites the description, rank
 * and record labels, and spriteAlpha dims the old item, highlights the new one, and sets the cup
 * icon and lock. spriteAlpha runs after InfoShow because it may overwrite the record label that
 * InfoShow has just set.
 */
using UnityEngine;

public class GameModeSelect : MonoBehaviour
{
    /// <summary>
    /// Index of the shown mode; it persists between enables and InfoShow writes it to
    /// GameConfig.Modes.CurrentIndex.
    /// </summary>
    public static int currentMode = 0;
    
    Transform[] itemList;
    UIDragScrollView[] viewList;
    UICenterOnChild center;
    
    public UILabel lbDescName;
    public UILabel lbDescInfo;
    public UILabel lbFirst;
    public UILabel lbSecond;
    public UILabel lbThird;
    public UILabel lbRecord;
    public UILabel lbTitle;

    public UISprite sprite;
    public UISprite cupSprite;
    /// <summary>
    /// Indexed by a mode's Ranking: 0 is gold, 1 silver, 2 copper and 3 the plain cup icon.
    /// </summary>
    static string[] modeCupName = {"mode_cup_gold", "mode_cup_silver", "mode_cup_copper", "mode_icon_cup"};
    GameObject modeLock;
    
    /// <summary>
    /// Rank thresholds of the current mode, copied by InfoShow from the mode's first three entries.
    /// </summary>
    int[] rank = new int[3];
    
    /// <summary>
    /// Expects one item at Grid/Sprite{i}/Sprite for each mode in GameConfig.Modes. Every item
    /// starts dimmed to alpha 0.3 at half scale, and the cup and lock objects are found two levels
    /// above this object.
    /// </summary>
    void Awake()
    {
        viewList = GetComponentInChildren<UIWrapContent>().GetComponentsInChildren<UIDragScrollView>();
        center = GetComponentInChildren<UICenterOnChild>();
        cupSprite = transform.parent.parent.FindChild("IsCup/Sprite").GetComponent<UISprite>();
        modeLock = transform.parent.parent.FindChild("IsCup/lock").gameObject;
        
        itemList = new Transform[GameConfig.Modes.Count];
        for (int i = 0; i < GameConfig.Modes.Count; i++)
        {
            itemList[i] = transform.FindChild("Grid/Sprite" + i + "/Sprite");
            itemList[i].GetComponent<UISprite>().alpha = 0.3f;
            itemList[i].localScale = new Vector3(0.5f, 0.5f, 1f);
        }
    }
    
    void OnEnable()
    {
        currentMode = GameConfig.Modes.CurrentIndex;
        InfoShow();
        spriteAlpha(currentMode, false);
        // Centering is deferred by 0.1 seconds through WaitingTime instead of being done here.
        Invoke("WaitingTime", 0.1f);
    }
    
    void OnDisable()
    {
        spriteAlpha(currentMode, true);
    }
    
    void WaitingTime()
    {
        center.CenterOn(viewList[currentMode].transform);
    }
    
    void OnGUI()
    {
        // Works in debug builds only: it toggles test mode and reruns OnEnable so the labels and
        // highlight are redrawn.
        if (Debug.isDebugBuild && GUI.Button(new Rect(Screen.width*0.15f, Screen.height*0.9f, Screen.width*0.25f, Screen.height*0.065f), "TestMode")) {
            Config.isTestMode = !Config.isTestMode;
            this.OnEnable();
        }
    }
    
    /// <summary>
    /// Steps to the previous mode, wrapping from 0 to the last view; for example, with 4 views, 0
    /// becomes 3. While the centering component is disabled, the index stays put but the labels and
    /// highlight are still refreshed. Changing mode clears Config.currentLevelPlayCount.
    /// </summary>
    void modeLeft()
    {
        spriteAlpha(currentMode, true);
        if (center.enabled)
        {
            if (currentMode != 0)
            {
                currentMode--;
            }
            else
            {
                currentMode = viewList.Length - 1;
            }

            center.CenterOn(viewList[currentMode].transform);
            Config.currentLevelPlayCount = 0;
        }
        InfoShow();
        spriteAlpha(currentMode, false);
    }
    
    /// <summary>
    /// Mirrors modeLeft, except that the last index wraps to 0.
    /// </summary>
    void modeRight()
    {
        spriteAlpha(currentMode, true);
        if (center.enabled)
        {
            if (currentMode != viewList.Length - 1)
            {
                currentMode++;
            }
            else
            {
                currentMode = 0;
            }

            center.CenterOn(viewList[currentMode].transform);
            Config.currentLevelPlayCount = 0;
        }
        InfoShow();
        spriteAlpha(currentMode, false);
    }
    
    /// <summary>
    /// With isAlpha true, the item is dimmed and shrunk; otherwise it is shown at full size, and
    /// the cup sprite, record text and lock follow the current mode's ranking and unlock state.
    /// </summary>
    void spriteAlpha(int index, bool isAlpha) {
        sprite = itemList[index].GetComponent<UISprite> ();

        if (isAlpha) {
            sprite.alpha = 0.3f;
            sprite.transform.localScale = new Vector3(0.5f,0.5f,1);
        } else {
            sprite.alpha = 1;
            sprite.transform.localScale = new Vector3(1,1,1);
            // A Ranking from 0 to 3 picks a cup name from modeCupName; above 3, the cup is
            // cleared. The record label is then replaced only when Ranking is over 4 or the mode
            // has a time limit: with an unavailable record if the mode is unlocked with score 0,
            // or with the unlock hint if it is locked.
            if (GameConfig.SceneMode [currentMode].Ranking <= 3) {
                cupSprite.spriteName = modeCupName [GameConfig.SceneMode [currentMode].Ranking];
            } else {
                cupSprite.spriteName = string.Empty;
                if (GameConfig.SceneMode [currentMode].Ranking > 4 || GameConfig.Modes [currentMode].TimeLimit > 0) {
                    if (GameConfig.SceneMode [currentMode].Score == 0 && GameConfig.SceneMode [currentMode].IsUnlocked) {
                        lbRecord.text = string.Format (Localization.Get ("MyRecord"), Localization.Get ("Unavailable"));
                    } else if (!GameConfig.SceneMode [currentMode].IsUnlocked) {
                        lbRecord.text = Localization.Get ("modeUnlockHint");
                    }
                }
            }

            if (!GameConfig.SceneMode [currentMode].IsUnlocked) {
                modeLock.SetActive (true);
            } else {
                modeLock.SetActive (false);
            }
        }
    }
    
    /// <summary>
    /// Writes currentMode back to GameConfig before reading the mode, so later readers of
    /// CurrentIndex see this choice.
    /// </summary>
    void InfoShow() {
        GameConfig.Modes.CurrentIndex = currentMode;
        
        string rankUnit = GetShowUnit();
        
        // Shows scene and mode numbers counted from 1; for example, scene index 2 with mode 0
        // gives "3 - 1".
        lbTitle.text = GameConfig.Scenes.CurrentIndex + 1 + " - " + (currentMode + 1);
        lbDescName.text = GameConfig.Modes[currentMode].Name;
        
        for (int i = 0; i < 3; i++)
            rank[i] = GameConfig.Modes[currentMode].Rank[i];
        
        // Time-limited modes treat ranks and score as seconds shown as minutes:seconds with a
        // fixed .000, so 125 gives "2:05.000"; other modes show the number followed by the unit
        // from GetShowUnit.
        if (GameConfig.Modes[currentMode].TimeLimit != 0) {
            lbDescInfo.text = string.Format(GameConfig.Modes[currentMode].Desc, GameConfig.Modes[currentMode].FinishCondation, GameConfig.Modes[currentMode].TimeLimit);
            lbFirst.text = string.Format("{0}:{1:00}.000", rank[0] / 60, rank[0] % 60);
            lbSecond.text = string.Format("{0}:{1:00}.000", rank[1] / 60, rank[1] % 60);
            lbThird.text = string.Format("{0}:{1:00}.000", rank[2] / 60, rank[2] % 60);
            lbRecord.text = string.Format(Localization.Get("MyRecord"), string.Empty) + string.Format("{0}:{1:00}.000", GameConfig.SceneMode[currentMode].Score / 60, GameConfig.SceneMode[currentMode].Score % 60);
        } else {
            lbDescInfo.text = string.Format(GameConfig.Modes[currentMode].Desc, GameConfig.Modes[currentMode].FinishCondation);
            lbFirst.text = rank[0] + rankUnit;
            lbSecond.text = rank[1] + rankUnit;
            lbThird.text = rank[2] + rankUnit;
            lbRecord.text = string.Format(Localization.Get("MyRecord"), GameConfig.SceneMode[currentMode].Score + rankUnit);
        }
    }
    
    /// <summary>
    /// Maps the current mode type to a localized unit string; OverCar and PerfectOverCar share one
    /// unit, and unlisted types give an empty string.
    /// </summary>
    public static string GetShowUnit() {
        string unit = string.Empty;
        
        switch (GameConfig.Modes.CurrentType) {
        case ModeType.Gold:
            unit = Localization.Get("JinBi");
            break;
        case ModeType.Score:
            unit = Localization.Get("Feng");
            break;
        case ModeType.Distance:
            unit = Localization.Get("Mi");
            break;
        case ModeType.OverCar:
        case ModeType.PerfectOverCar:
            unit = Localization.Get("Liang");
            break;
        case ModeType.Boss:
            unit = Localization.Get("BossHP");
            break;
        default:
            break;
        }
        
        return unit;
    }
}
