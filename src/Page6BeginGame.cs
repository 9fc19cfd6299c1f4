/*
 * Runs the pre-race page, where players cycle through unlocked motos, see each moto's bonus
 * skills, buy the three consumable props with gold and start the race. OnEnable rebuilds the list
 * of unlocked moto indices, finds the current moto's position in it, loads and places the models,
 * and refreshes prop and skill labels. Left and right clicks play slide animations on the shown
 * and neighbouring models, move listIndex cyclically and write the matching real moto index to
 * GameConfig.Motos.CurrentIndex. Update watches the privilege-pack page and refreshes prop labels
 * after it closes. Every click ends by flushing the saved player status.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Page6BeginGame : MonoBehaviour {
    
    /// <summary>
    /// A position in unLockedMotoIndexList and motoPrefab, not an index into GameConfig.Motos.
    /// </summary>
    private int listIndex = 0;
    
    /// <summary>
    /// Parallel to unLockedMotoIndexList and recreated on each enable.
    /// </summary>
    private GameObject[] motoPrefab;

    private GameObject Setting;

    private GameObject centerButton;

    private GameObject motoList;

    private GameObject props1;
    private GameObject props2;
    private GameObject props3;

    private GameObject Ability;
    private GameObject pagePrivilegePacks;

    private UILabel lodestone;
    private UILabel nitrogen;
    private UILabel missile;
    private UILabel invincible;

    /// <summary>
    /// Set while the privilege-pack page is open, so Update refreshes prop labels exactly once when
    /// it closes.
    /// </summary>
    private bool showSuit = false;

    private Animation myAnimation;

    private GameObject motoSkill1;
    private GameObject motoSkill2;
    private GameObject motoSkill3;
    /// <summary>
    /// Real GameConfig.Motos indices of unlocked motos, in ascending order.
    /// </summary>
    List<int> unLockedMotoIndexList = new List<int>();


    void Awake()
    {
        // Every button shares UIActive, which dispatches on the clicked object's name, so renaming
        // a button in the hierarchy changes which case runs.
        GameObject button = transform.FindChild("Bottom/ChangeMoto").gameObject;
        UIEventListener.Get(button).onClick = UIActive;

        button = transform.FindChild("Bottom/StartGame").gameObject;
        UIEventListener.Get(button).onClick = UIActive;

        button = transform.FindChild("BuyPrivilegePacks").gameObject;
        UIEventListener.Get(button).onClick = UIActive;

        button = transform.FindChild("CenterButton/LeftButton").gameObject;
        UIEventListener.Get(button).onClick = UIActive;

        button = transform.FindChild("CenterButton/RightButton").gameObject;
        UIEventListener.Get(button).onClick = UIActive;

        button = transform.FindChild("StageProperty/Props1/Buy1").gameObject;
        UIEventListener.Get(button).onClick = UIActive;

        button = transform.FindChild("StageProperty/Props2/Buy2").gameObject;
        UIEventListener.Get(button).onClick = UIActive;

        button = transform.FindChild("StageProperty/Props3/Buy3").gameObject;
        UIEventListener.Get(button).onClick = UIActive;

        motoSkill1 = transform.FindChild("MotoSkill/AttributeBg/Sprite1").gameObject;
        motoSkill2 = transform.FindChild("MotoSkill/AttributeBg/Sprite2").gameObject;
        motoSkill3 = transform.FindChild("MotoSkill/AttributeBg/Sprite3").gameObject;

        props1 = transform.FindChild("StageProperty/Props1").gameObject;
        props2 = transform.FindChild("StageProperty/Props2").gameObject;
        props3 = transform.FindChild("StageProperty/Props3").gameObject;

        missile = props1.transform.FindChild("Info").gameObject.GetComponent<UILabel>();
        nitrogen = props2.transform.FindChild("Info").gameObject.GetComponent<UILabel>();
        invincible = props3.transform.FindChild("Info").gameObject.GetComponent<UILabel>();
        //Missile
        props1.transform.FindChild("Buy1/Label").GetComponent<UILabel>().text = Config.Stageproperty[0, 1].ToString();
        props1.transform.FindChild("Props/Label").GetComponent<UILabel>().text = "x"+ Config.Stageproperty[0, 0].ToString();
        props1.transform.FindChild("Props/Name").GetComponent<UILabel>().text = Localization.Get(Config.StageKey[0]);
        //Nitrogen
        props2.transform.FindChild("Buy2/Label").GetComponent<UILabel>().text = Config.Stageproperty[1, 1].ToString();
        props2.transform.FindChild("Props/Label").GetComponent<UILabel>().text = "x" + Config.Stageproperty[1, 0].ToString();
        props2.transform.FindChild("Props/Name").GetComponent<UILabel>().text = Localization.Get(Config.StageKey[1]);
        //Invincible
        props3.transform.FindChild("Buy3/Label").GetComponent<UILabel>().text = Config.Stageproperty[2, 1].ToString();
        props3.transform.FindChild("Props/Label").GetComponent<UILabel>().text = "x" + Config.Stageproperty[2, 0].ToString();
        props3.transform.FindChild("Props/Name").GetComponent<UILabel>().text = Localization.Get(Config.StageKey[2]);


        Ability = transform.FindChild("StageProperty/Ability").gameObject;
        pagePrivilegePacks = transform.parent.FindChild("PagePrivilegePacks").gameObject;
        Setting = transform.parent.FindChild("TitleMenuButton/SettingPage").gameObject;
        centerButton = transform.FindChild("CenterButton").gameObject;
        // Template whose four slide clips AddAnimation copies onto each moto model.
        myAnimation = Resource.GetGameObject("Props/MotoAnimation", OrignalObjectName.MotoAnimation).GetComponent<Animation>();

        motoList = LoadResourcesMoto.motoList.gameObject;
        if(Config.channelId == ChannelID.CT) {
           transform.FindChild("BuyPrivilegePacks").gameObject.SetActive(false);
        }
    }

    void Update() {
        // Two-state watcher: once the privilege-pack page is seen active, showSuit is set; on the
        // first frame it is inactive again, the labels refresh and watching restarts.
        if(showSuit){
            if(!pagePrivilegePacks.activeSelf){
              UpdatePropsValue();
              showSuit = false;
            }
        
        } else {
            if(pagePrivilegePacks.activeSelf)
              showSuit = true;
        }
    }

    void OnEnable()
    {

        // Random Show...
        int rand = UnityEngine.Random.Range(0,100);
        bool isPrivilegePacks = PlayerGameStatusSys.GetBool(GameDataKey.IsPrivilegePacks.ToString(),true);
        if (rand < 30 && isPrivilegePacks == true && Config.channelId != ChannelID.CT
            && !ComponentFactory.Get<FingerConduct>().HasNotShowing(7))
        {
          pagePrivilegePacks.GetComponent<PagePrivilegePacks>().ShowPropSuit(PropType.Missile);
        }
        unLockedMotoIndexList.Clear();
        // Example: motos 0, 2 and 3 unlocked with CurrentIndex 2 give the list [0,2,3] and
        // listIndex 1. If the current moto is not in the list, listIndex keeps whatever value it
        // had.
        for (int i = 0; i < GameConfig.Motos.Count; i++)
        {
            if (GameConfig.Motos[i].Unlocked)
            {
                unLockedMotoIndexList.Add(i);
                if (i == GameConfig.Motos.CurrentIndex)
                {
                    listIndex = unLockedMotoIndexList.Count - 1;
                }
            }
        }

        // With one unlocked moto, cycling has nothing to switch to, so the arrows are hidden.
        if (unLockedMotoIndexList.Count == 1)
        {
            centerButton.SetActive(false);
        }
        else
        {
            centerButton.SetActive(true);
        }

        UpdatePropsValue();

        // The arrow cases in UIActive index motoPrefab, so it must be filled here before they can
        // be clicked.
        LoadSelectMoto();
        ChangeProperty();
        // Show First time finger Conduct
        ComponentFactory.Get<FingerConduct>().ShowIfNecessary(7, FingerConductType.Page6Begin);
    }

    void OnDisable()
    {
        LoadResourcesMoto.SetShow(false);
        ComponentFactory.Get<FingerConduct>().Hide();
        pagePrivilegePacks.SetActive(false);
    }





    /// <summary>
    /// Fetches each unlocked moto's model from LoadResourcesMoto, places it by its real index and
    /// makes sure it carries the slide clips.
    /// </summary>
    void LoadSelectMoto()
    {
        motoPrefab = new GameObject[unLockedMotoIndexList.Count];
        for (int i = 0; i < unLockedMotoIndexList.Count; i++)
        {
            motoPrefab[i] = LoadResourcesMoto.GetMoto(unLockedMotoIndexList[i]);
           
            SetPosition(motoPrefab[i],unLockedMotoIndexList[i]);

            AddAnimation(motoPrefab[i]);
        }
    }

    /// <summary>
    /// The current moto goes to the display spot and every other model to a distant spot; the slide
    /// animations then move them in and out.
    /// </summary>
    void SetPosition(GameObject obj, int index)
    {
        if (GameConfig.Motos.CurrentIndex == index)
        {
            obj.transform.localPosition = new Vector3(-10.87755f, -19.85f, -55.44516f);
        }
        else
        {
            obj.transform.localPosition = new Vector3(1786.534f, -19.87f, -4540.14f);
        }
        obj.transform.localRotation = new Quaternion(-21.62692f, 4.679023f, -2.929321f, 180f);
        obj.transform.localScale = new Vector3(170, 170, 170);
    }

    /// <summary>
    /// Clips are only added when the model has no Animation component, so a model reused on a later
    /// enable is not given the clips again.
    /// </summary>
    void AddAnimation(GameObject obj)
    {
        if (obj.GetComponent<Animation>() == null)
        {
            Animation tempAnimation = obj.AddComponent<Animation>();
            tempAnimation.AddClip(myAnimation.GetClip("RightIn"), "RightIn");
            tempAnimation.AddClip(myAnimation.GetClip("RightOut"), "RightOut");
            tempAnimation.AddClip(myAnimation.GetClip("LeftIn"), "LeftIn");
            tempAnimation.AddClip(myAnimation.GetClip("LeftOut"), "LeftOut");
        }
    }

    /// <summary>
    /// Rebuilds the prop info texts from saved counts. It runs on enable, after each gold purchase
    /// and after the privilege-pack page closes.
    /// </summary>
    void UpdatePropsValue()
    {
        missile.text = string.Format( Localization.Get("PropsInfo1"), PlayerGameStatusSys.GetInt( GameDataKey.Missile.ToString() ).ToString() );
        // The second format argument is the prop's duration in seconds, the third is the owned
        // count.
        nitrogen.text = string.Format( Localization.Get("PropsInfo2"), Config.nitrogenDuration, PlayerGameStatusSys.GetInt( GameDataKey.Nitrogen.ToString() ).ToString() );
        invincible.text = string.Format( Localization.Get( "PropsInfo3" ), Config.invincibleDuration, PlayerGameStatusSys.GetInt( GameDataKey.Invincible.ToString() ).ToString() );
        if (Config.channelId == ChannelID.MM) {
            transform.FindChild("BuyPrivilegePacks/Text").gameObject.SetActive(false);            
        }
    }



    void UIActive(GameObject button)
    {
        // "StartGame(Clone)" shares the StartGame case, so a cloned start button behaves the same.
        switch (button.name)
        {
            case "LeftButton":
                // The click is ignored while the shown model plays any of the four slide clips, so
                // a new slide cannot start mid-animation; only the shown model is checked.
                if (!motoPrefab[listIndex].animation.IsPlaying("RightOut") && !motoPrefab[listIndex].animation.IsPlaying("LeftOut") && !motoPrefab[listIndex].animation.IsPlaying("RightIn") && !motoPrefab[listIndex].animation.IsPlaying("LeftIn"))
                {
                    // The shown model plays RightIn and the previous model, wrapping from 0 to the
                    // last, plays LeftOut; listIndex then moves to it. With three models and
                    // listIndex 0, model 2 plays LeftOut and listIndex becomes 2.
                    motoPrefab[listIndex].animation.Play("RightIn");                   
                    
                    if (listIndex == 0)
                    {
                        motoPrefab[motoPrefab.Length - 1].animation.Play("LeftOut");
                    }
                    else
                    {
                        motoPrefab[listIndex-1].animation.Play("LeftOut");
                    }
                    if (listIndex == 0)
                    {
                        listIndex = motoPrefab.Length - 1;
                    }
                    else
                    {
                        listIndex--;
                    }
                    
                    // Stores the real moto index so the race and ChangeProperty use the newly shown
                    // moto.
                    GameConfig.Motos.CurrentIndex = unLockedMotoIndexList[listIndex];
                    ChangeProperty();                                       
                }
                break;
            case "RightButton":
                if (!motoPrefab[listIndex].animation.IsPlaying("RightOut") && !motoPrefab[listIndex].animation.IsPlaying("LeftOut") && !motoPrefab[listIndex].animation.IsPlaying("RightIn") && !motoPrefab[listIndex].animation.IsPlaying("LeftIn"))
                {
                    // Mirrors the left case: the shown model plays LeftIn, the next model (the
                    // last wraps to 0) plays RightOut, and listIndex advances to it.
                    motoPrefab[listIndex].animation.Play("LeftIn");                   
                    if (listIndex == motoPrefab.Length - 1)
                    {
                        motoPrefab[0].animation.Play("RightOut");
                    }
                    else
                    {
                        motoPrefab[listIndex+1].animation.Play("RightOut");
                    }
                    if (listIndex == motoPrefab.Length - 1)
                    {
                        listIndex = 0;
                    }
                    else
                    {
                        listIndex++;
                    }
                    
                    GameConfig.Motos.CurrentIndex = unLockedMotoIndexList[listIndex];
                    ChangeProperty();              
                }
                break;
            case "ChangeMoto":
                UISwitcher.SwitchPage(UIPageName.Page11RefitPage);                
                break;
            case "StartGame":
            case "StartGame(Clone)":
                
                ComponentFactory.Get<FingerConduct>().CloseIfShowing();
                // Set Main BG volume low.
                ComponentFactory.Get<SoundManager>().PlayBGSound(false);
                // CurrentIndex is written from listIndex again right before PlayGame, so the race
                // uses the moto on display.
                GameConfig.Motos.CurrentIndex = unLockedMotoIndexList[listIndex];

                GameControl.PlayGame();
                // Only normal races report a mission. The label is "scene - mode", both 1-based,
                // and the id is scene * modeCount + mode + 1; scene 1, four modes, mode 2 gives
                // 1*4 + 2 + 1 = 7.
                if(Config.competitionType == RaceCategory.Normal){
                    TalkingDataControl.TDMissionBengin((GameConfig.Scenes.CurrentIndex + 1) + " - " + (GameConfig.Modes.CurrentIndex + 1));
                    int missionId = GameConfig.Scenes.CurrentIndex * GameConfig.Modes.Count + GameConfig.Modes.CurrentIndex + 1;
                    TalkingDataControl.TDAccount(missionId);
                }
                break;
            case "Buy1":
					// With enough gold, the saved count grows by the row's amount, the price is
					// deducted, the labels refresh and the purchase is reported. Otherwise a
					// product matching the price is paid for, or the store opens if GetProduct
					// returns null.
					if (GameConfig.Products.GoldCount >= Config.Stageproperty [0, 1]) {
             int missileCount = PlayerGameStatusSys.GetInt(GameDataKey.Missile.ToString());
             PlayerGameStatusSys.SetInt(GameDataKey.Missile.ToString(), missileCount + Config.Stageproperty[0,0]);
             GameConfig.Products.GoldCount -= Config.Stageproperty[0,1];
             UpdatePropsValue();
						 TalkingDataControl.TDVirtualCurrencyPurchase(VirtualCurrencyType.MissilePur.ToString(),Config.Stageproperty [0, 0], Config.Stageproperty [0, 1]);
					} else {
						ProductAttribute product = GameConfig.Products.GetProduct (Config.Stageproperty [0, 1], 0);
						if (product != null) {
								product.Pay (null, null, null);
						} else {
							UISwitcher.SwitchPage(UIPageName.Page18StorePage);
						}
					}
                break;
            case "Buy2":
					if (GameConfig.Products.GoldCount >= Config.Stageproperty [1, 1]) {
             int nitrogenCount = PlayerGameStatusSys.GetInt(GameDataKey.Nitrogen.ToString());
             PlayerGameStatusSys.SetInt(GameDataKey.Nitrogen.ToString(), nitrogenCount + Config.Stageproperty[1,0]);
             GameConfig.Products.GoldCount -= Config.Stageproperty[1,1];
             UpdatePropsValue();
						 TalkingDataControl.TDVirtualCurrencyPurchase(VirtualCurrencyType.NitrogenPur.ToString(),Config.Stageproperty [1, 0], Config.Stageproperty [1, 1]);
					} else {
						ProductAttribute product = GameConfig.Products.GetProduct (Config.Stageproperty [1, 1], 0);
						if (product != null) {
								product.Pay (null, null, null);
						} else {
							UISwitcher.SwitchPage(UIPageName.Page18StorePage);
						}
					}
                break;
            case "Buy3":
					if (GameConfig.Products.GoldCount >= Config.Stageproperty [2, 1]) {
             int invincibleCount = PlayerGameStatusSys.GetInt(GameDataKey.Invincible.ToString());
             PlayerGameStatusSys.SetInt(GameDataKey.Invincible.ToString(), invincibleCount + Config.Stageproperty[2,0]);
             GameConfig.Products.GoldCount -= Config.Stageproperty[2,1];
             UpdatePropsValue();
						 TalkingDataControl.TDVirtualCurrencyPurchase(VirtualCurrencyType.InvinciblePur.ToString(),Config.Stageproperty [2, 0], Config.Stageproperty [2, 1]);
					} else {
						ProductAttribute product = GameConfig.Products.GetProduct (Config.Stageproperty [2, 1], 0);
						if (product != null) {
                          product.Pay (null, null, null);
						} else {
							UISwitcher.SwitchPage(UIPageName.Page18StorePage);
						}
					}
                break;
            case "BuyPrivilegePacks":
                pagePrivilegePacks.GetComponent<PagePrivilegePacks>().ShowPropSuit(PropType.Missile);
                break;
        }

        // Runs after every click, arrows and page switches included, persisting the counts written
        // with SetInt.
        PlayerGameStatusSys.Flush();      
    }


    /// <summary>
    /// Fills up to three skill badges in order: nitrogen time over a 10 s base, gold percent, then
    /// missiles over one, each taking the first hidden slot. NitrogenTime 12, GoldNum 0 and
    /// MissileNum 3 give slot 1 "+2s" and slot 2 "+2". Gold only needs slots 1 and 2 because only
    /// nitrogen can come before it.
    /// </summary>
    void ChangeProperty()
    {
        motoSkill1.SetActive(false);
        motoSkill2.SetActive(false);
        motoSkill3.SetActive(false);
        //MotoSkillDanQi
        if (GameConfig.Motos.Current.NitrogenTime > 10)
        {
            motoSkill1.SetActive(true);
            motoSkill1.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("MotoSkillDanQi") + "+" + (GameConfig.Motos.Current.NitrogenTime - 10) + "s";
        }
        if (GameConfig.Motos.Current.GoldNum > 0)
        {
            if (!motoSkill1.activeSelf)
            {
                motoSkill1.SetActive(true);
                motoSkill1.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("MotoSkillJinBi") + "+" + GameConfig.Motos.Current.GoldNum + "%";
            }
            else
            {
                motoSkill2.SetActive(true);
                motoSkill2.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("MotoSkillJinBi") + "+" + GameConfig.Motos.Current.GoldNum + "%";
            }
        }
        if (GameConfig.Motos.Current.MissileNum > 1)
        {
            if (!motoSkill1.activeSelf)
            {
                motoSkill1.SetActive(true);
                motoSkill1.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("MotoSkillTianLei") + "+" + (GameConfig.Motos.Current.MissileNum - 1);
            }
            else if (motoSkill1.activeSelf && !motoSkill2.activeSelf)
            {
                motoSkill2.SetActive(true);
                motoSkill2.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("MotoSkillTianLei") + "+" + (GameConfig.Motos.Current.MissileNum - 1);
            }
            else if (motoSkill1.activeSelf && motoSkill2.activeSelf)
            {
                motoSkill3.SetActive(true);
                motoSkill3.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("MotoSkillTianLei") + "+" + (GameConfig.Motos.Current.MissileNum - 1);
            }
        }
    }
    /// <summary>
    /// "Null" maps to an empty string; any other key is looked up through Localization.
    /// </summary>
    string GetAbilityName(string key)
    {
        string value = string.Empty;
        switch ( key )
        {
            case "Null":
                value = string.Empty;
                break;
            default:
                value = Localization.Get( key );
                break;
        }
        return value;
    }
}
