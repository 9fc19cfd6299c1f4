/*
 * Runs the title bar: back, settings and two store buttons, plus counters for gold cups, emeralds
 * and gold. The three counter labels and their last shown values are static, so RefreshMessage can
 * be called from anywhere once an instance has run Awake; before that, the labels are null. Update
 * compares the cached values with GameConfig each frame and redraws only when one has changed.
 */
using UnityEngine;

public class TitleMenuButton : MonoBehaviour {
    public GameObject setting;
    GameObject star1, star2, star3, star4;
    static UILabel lblCup = null, lblDiamond, lblGold;
    static int oldGold, oldEmerald, oldCup;

	void Awake () {
        GameObject go = transform.FindChild("TitleButton/BackButton").gameObject;
        UIEventListener.Get(go).onClick = onClickReturnBack;

        go = transform.FindChild("TitleButton/SettingButton").gameObject;
        UIEventListener.Get(go).onClick = onClickSettingButton;

        go = transform.FindChild("TitleButton/DiamondButton").gameObject;
        UIEventListener.Get(go).onClick = onClickDiamondButton;

        go = transform.FindChild("TitleButton/GoldButton").gameObject;
        UIEventListener.Get(go).onClick = onClickGoldButton;

        lblCup = transform.FindChild("TitleButton/CupButton/Label").gameObject.GetComponent<UILabel>();
        lblDiamond = transform.FindChild("TitleButton/DiamondButton/Label").gameObject.GetComponent<UILabel>();
        lblGold = transform.FindChild("TitleButton/GoldButton/Label").gameObject.GetComponent<UILabel>();
        
        star1 = transform.FindChild("TitleButton/CupButton/Cup/Star").gameObject;
        star2 = transform.FindChild("TitleButton/DiamondButton/Diamond/Star1").gameObject;
        star3 = transform.FindChild("TitleButton/DiamondButton/Diamond/Star2").gameObject;
        star4 = transform.FindChild("TitleButton/GoldButton/Diamond/Star").gameObject;

        if (setting == null) {
            setting = transform.FindChild("SettingPage").gameObject;
        }
        RefreshMessage();
    }

    void Update(){
        if(oldGold != GameConfig.Products.GoldCount ||
           oldEmerald != GameConfig.Products.EmeraldCount ||
           oldCup != GameConfig.Scenes.GoldCupCount){
            RefreshMessage();
        }
    }

    static public void RefreshMessage(){
        // Shows cups won over modes times scenes; for example, 7 cups with 5 modes and 4 scenes
        // gives "7/20".
        lblCup.text = GameConfig.Scenes.GoldCupCount + "/" + GameConfig.Modes.Count * GameConfig.Scenes.Count;
        lblDiamond.text = GameConfig.Products.EmeraldCount.ToString();
        lblGold.text = GameConfig.Products.GoldCount.ToString();
        
        // Cached so that Update can detect the next change.
        oldGold = GameConfig.Products.GoldCount;
        oldEmerald = GameConfig.Products.EmeraldCount;
        oldCup = GameConfig.Scenes.GoldCupCount;
    }

    void onClickReturnBack(GameObject button){
        UISwitcher.Back();
    }

    void onClickSettingButton(GameObject button){
        Config.isSetting = true;
        setting.SetActive(true);
    }

    /// <summary>
    /// The diamond and gold buttons both open the same store page.
    /// </summary>
    void onClickDiamondButton(GameObject button){
        UISwitcher.SwitchPage(UIPageName.Page18StorePage);

    }

    void onClickGoldButton(GameObject button){
        UISwitcher.SwitchPage(UIPageName.Page18StorePage);

    }
}
