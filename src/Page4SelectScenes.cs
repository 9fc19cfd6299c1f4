/*
 * Scene-selection page: Awake gives each of the first four buttons under Scenes/BtnScenesN a
 * handler that calls SelectScenes with its index, and caches each scene's lock and
 * unlock-condition widgets. OnEnable then redraws those widgets from GameConfig.Scenes. An
 * unlocked scene becomes current and leads to the mode page, while a locked one opens the unlock
 * window. That window buys the chosen scene for gold once the scene before it is unlocked, or
 * scenes 1 to 3 together for 200000 gold, and otherwise falls back to a payment product or the
 * store. The back key closes that window first, then returns to Page3ShowPage.
 */
using UnityEngine;

public class Page4SelectScenes : UIPageBase
{
    GameObject MsgInfo;
    GameObject UnLockScenes;

    GameObject btnScenes1;
    GameObject btnScenes2;
    GameObject btnScenes3;
    GameObject btnScenes4;

    GameObject[] viewList;
    GameObject[] lockList;
    GameObject[] unLockConditionList;

    void Awake()
    {
        UnLockScenes = transform.FindChild("UnLockScenes").gameObject;
        
        GameObject button = UnLockScenes.transform.FindChild("Unlock/BtnCurr").gameObject;
        UIEventListener.Get(button).onClick = BtnUnLockCurr;

        button = UnLockScenes.transform.FindChild("Unlock/BtnAll").gameObject;
        UIEventListener.Get(button).onClick = BtnUnLockAll;

        button = UnLockScenes.transform.FindChild("UnLockBg/btnClose").gameObject;
        UIEventListener.Get(button).onClick = BtnCloseWin;

        // Shows the price of the chosen scene inside the unlock window; set in SelectScenes.
        lbCurrNum = UnLockScenes.transform.FindChild("Unlock/Desc/SpriteCurr/Label").GetComponent<UILabel>();

        MsgInfo = transform.FindChild("MsgInfo").gameObject;

        // Sized from GameConfig.Scenes.Count, so a child named BtnScenes1, BtnScenes2 and so on
        // must exist for every scene.
        viewList = new GameObject[GameConfig.Scenes.Count];
        lockList = new GameObject[GameConfig.Scenes.Count];
        unLockConditionList = new GameObject[GameConfig.Scenes.Count];

        for (int i = 0; i < viewList.Length; i++)
        {
            viewList[i] = transform.FindChild("Scenes/BtnScenes" + (i + 1)).gameObject;

            lockList[i] = viewList[i].transform.FindChild("lock").gameObject;
            unLockConditionList[i] = viewList[i].transform.FindChild("UnLockCondition").gameObject;

            // Only indices 0 to 3 get click handlers; any further scene button gets none.
            switch (i)
            {
                case 0:
                    UIEventListener.Get(viewList[i].gameObject).onClick = BtnScenes1;
                    break;

                case 1:
                    UIEventListener.Get(viewList[i].gameObject).onClick = BtnScenes2;
                    break;

                case 2:
                    UIEventListener.Get(viewList[i].gameObject).onClick = BtnScenes3;
                    break;

                case 3:
                    UIEventListener.Get(viewList[i].gameObject).onClick = BtnScenes4;
                    break;
            }
        }
    }

    void OnEnable()
    {
        // Back-key handling is hooked for as long as the page is enabled and unhooked in
        // OnDisable.
        hookBackKey();
        // The unlock window always starts closed when the page is entered.
        UnLockScenes.SetActive(false);
        ComponentFactory.Get<FingerConduct>().ShowIfNecessary(5, FingerConductType.Page4Scene);
        SetScenesAttribute();
    }

    void OnDisable()
    {
        unhookBackKey();

        ComponentFactory.Get<FingerConduct>().Hide();
    }

    protected override bool OnBack()
    {
        if (UnLockScenes.activeSelf)
        {
            BtnCloseWin(null);
        }
        else
        {
            UISwitcher.SwitchPage(UIPageName.Page3ShowPage);
        }
        // Returns true in both branches, since the back key is handled either way.
        return true;
    }

    void Update()
    {
        // MsgInfo hides itself 2 seconds after BtnUnLockCurr showed it.
        if (isMsgInfoShown && Time.time - acceptTime >= 2f)
        {
            isMsgInfoShown = false;
            MsgInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the last scene button pressed, which BtnUnLockCurr uses to decide which scene to buy.
    /// </summary>
    int currentSelectSceneIndex;

    private void BtnScenes1(GameObject btn)
    {
        currentSelectSceneIndex = 0;
        SelectScenes(0);
    }

    private void BtnScenes2(GameObject btn)
    {
        currentSelectSceneIndex = 1;
        SelectScenes(1);
    }

    private void BtnScenes3(GameObject btn)
    {
        currentSelectSceneIndex = 2;
        SelectScenes(2);
    }
    private void BtnScenes4(GameObject btn)
    {
        currentSelectSceneIndex = 3;
        SelectScenes(3);
    }

    /// <summary>
    /// 设置解锁场景状态
    /// </summary>
    void SetScenesAttribute()
    {
        // Scene 0 is always forced unlocked and its widgets are hidden. Locked scenes show their
        // cup requirement and gold price with an "x" prefix, so a price of 5000 reads "x5000", and
        // unlocked scenes hide both widgets.
        for (int i = 0; i < unLockConditionList.Length; i++)
        {
            if (i == 0)
            {
                if (!GameConfig.Scenes[0].Unlocked)
                {
                    GameConfig.Scenes[0].Unlocked = true;
                }
                if (lockList[0].activeSelf)
                {
                    lockList[0].SetActive(false);
                }

                if (unLockConditionList[0].activeSelf)
                {
                    unLockConditionList[0].SetActive(false);
                }
            }
            else if (!GameConfig.Scenes[i].Unlocked)
            {
                lockList[i].SetActive(true);
                unLockConditionList[i].transform.FindChild("CupCount").GetComponent<UILabel>().text = "x" + GameConfig.Scenes[i].UnLockCupCount;
                unLockConditionList[i].transform.FindChild("GoldCount").GetComponent<UILabel>().text = "x" + GameConfig.Scenes[i].Price;
            }
            else
            {
                lockList[i].SetActive(false);
                unLockConditionList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 选择解锁场景
    /// </summary>
    void SelectScenes(int currentScenes)
    {
        // The index is stored even for a locked scene, so the price label below and any later
        // unlock read GameConfig.Scenes.Current.
        UnLockAllScenes.scenesIndex = currentScenes;

        GameConfig.Scenes.CurrentIndex = currentScenes;
        if (GameConfig.Scenes[currentScenes].Unlocked == true)
        {
            ComponentFactory.Get<FingerConduct>().CloseIfShowing();
            UISwitcher.SwitchPage(UIPageName.Page5ModePage);
        }
        else
        {
            UnLockScenes.SetActive(true);
            lbCurrNum.text = " x" + GameConfig.Scenes.Current.Price;
        }
    }

    private void BtnCloseWin(GameObject btn)
    {
         UnLockScenes.SetActive(false);
    }

    float acceptTime = 0f;
    bool isMsgInfoShown = false;
    UILabel lbCurrNum;
    private void BtnUnLockAll(GameObject btn)
    {
        // With enough gold, scenes 1 to 3 are unlocked, 200000 is deducted and the result is
        // saved. Example: 250000 gold leaves 50000.
        if (200000 <= GameConfig.Products.GoldCount)
        {
            GameConfig.Scenes[1].Unlocked = true;
            GameConfig.Scenes[2].Unlocked = true;
            GameConfig.Scenes[3].Unlocked = true;
            GameConfig.Products.GoldCount = GameConfig.Products.GoldCount - 200000;
            PlayerGameStatusSys.Flush();

            // Starting at 1 hides the widgets of every scene after the first.
            for (int i = 1; i < viewList.Length; i++)
            {
                lockList[i].SetActive(false);
                unLockConditionList[i].SetActive(false);
            }

            UnLockScenes.SetActive(false);

            TalkingDataControl.TDVirtualCurrencyPurchase("UnLockAllScenes", 1, 200000d);
        }
        else
        {
			// Without enough gold, a product is looked up with GetProduct(200000, 0); if none is
			// found, the player is sent to the store.
			var product = GameConfig.Products.GetProduct (200000, 0);
			if (product != null)
			{
				product.Pay (null, null, null);
			}
			else
			{
				UISwitcher.SwitchPage (UIPageName.Page18StorePage);
			}
        }
    }

    private void BtnUnLockCurr(GameObject btn)
    {
        // A scene can be bought only when the scene before it is unlocked. Example: choosing scene
        // 2 while scene 1 is locked shows MsgInfo instead of the price check.
        if (GameConfig.Scenes[currentSelectSceneIndex - 1].Unlocked)
        {
            if (GameConfig.Scenes[currentSelectSceneIndex].Price <= GameConfig.Products.GoldCount)
            {
                GameConfig.Scenes[currentSelectSceneIndex].Unlocked = true;
                GameConfig.Products.GoldCount = GameConfig.Products.GoldCount - GameConfig.Scenes[currentSelectSceneIndex].Price;
                PlayerGameStatusSys.Flush();

                lockList[currentSelectSceneIndex].SetActive(false);
                unLockConditionList[currentSelectSceneIndex].SetActive(false);
                UnLockScenes.SetActive(false);

                // The analytics key joins the scene's DataKey and ScenesUnlockedPur with "_", with
                // the paid price as the amount.
                TalkingDataControl.TDVirtualCurrencyPurchase(GameConfig.Scenes[currentSelectSceneIndex].DataKey + "_" + VirtualCurrencyType.ScenesUnlockedPur.ToString(), 1, GameConfig.Scenes[currentSelectSceneIndex].Price);
            }
            else
            {
				var product = GameConfig.Products.GetProduct (GameConfig.Scenes[currentSelectSceneIndex].Price, 0);
				if (product != null)
				{
					product.Pay (null, null, null);
				}
				else
				{
					UISwitcher.SwitchPage (UIPageName.Page18StorePage);
				}
            }

        }
        else
        {
            // Records when the message appeared so that Update can hide it 2 seconds later.
            acceptTime = Time.time;
            MsgInfo.gameObject.SetActive(true);
            isMsgInfoShown = true;
        }

    }

}
