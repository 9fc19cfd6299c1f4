/*
 * Switches between page objects under Camera/Pages, each named after a UIPageName value, keeping
 * one page active at a time in static state. SwitchPage records in dictCurrPrev where each page
 * should return to, then turnToPage swaps the active object and shows or hides the title menu.
 * Back first lets a hooked UIPageBase handle it, then follows fixed routes for some pages, and
 * otherwise uses the recorded return target or falls back to the last page. On the home page,
 * Escape calls showQuitGame on the Android activity with this object's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISwitcher : MonoBehaviour{
    
    /// <summary>
    /// The inverse of the Pages x scale, set in Awake; for example, a scale of 0.5 gives 2.0.
    /// UIKeepAspect applies it to widgets.
    /// </summary>
    public static float aspectRatio = 1.0f;
    const string menuObjectName = "TitleMenuButton";
    
    static Transform currActivePage = null;
    static Transform trPages = null;
    static UIPageName currPageName = UIPageName.None;
    static UIPageName lastPageName = UIPageName.None;
    /// <summary>
    /// Maps each page to the page it returns to.
    /// </summary>
    static Dictionary<UIPageName, UIPageName> dictCurrPrev = new Dictionary<UIPageName, UIPageName>();

    void Awake(){
        ComponentFactory.Register(this);
        trPages = transform.FindChild("Camera/Pages");
        aspectRatio = 1 / trPages.localScale.x;
    }
	
	void Start () {
        SwitchPage(UIPageName.Page1HomePage);
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (currPageName == UIPageName.Page1HomePage) {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("showQuitGame", this.name);
                
            } else {
                Back();
            }
        }
	}
    
    static void showTitleMenu() {
        showTitleMenu(true);
    }
    
    static void showTitleMenu(bool isShow) {
        Transform tr = trPages.FindChild(menuObjectName);
        
        if (tr.gameObject.activeSelf != isShow)
            tr.gameObject.SetActive(isShow);
    }
    
    public static GameObject GetPage(UIPageName pageName){
        return trPages.FindChild(pageName.ToString()).gameObject;
    }
    
    public static void SwitchPage(UIPageName pageName) {
        SwitchPage(pageName, true);
    }
    
    public static void SwitchPage(UIPageName pageName, bool acceptReturnBack) {
        // Switching to the page already shown does nothing and records no return target.
        if (pageName == currPageName) {
            return;
        }
        
        // Going to the current page's own return target is a way back, so that target keeps the
        // return target it has.
        if (acceptReturnBack && !(dictCurrPrev.ContainsKey(currPageName) && dictCurrPrev[currPageName] == pageName)) {
            // For example, Home to Store records Store's target as Home; a later switch from Store
            // back to Home leaves Home's own entry unchanged. With acceptReturnBack false, nothing
            // is recorded.
            dictCurrPrev[pageName] = currPageName;
        }
        
        turnToPage(pageName);
    }
    
    public void GameOverDelay(float delay) {
        Invoke("SwitchToGameOver", delay);
    }
    
    /// <summary>
    /// Normal races go through SwitchPage; other categories reset the main page and activate the
    /// championship result object directly, which leaves currPageName unchanged.
    /// </summary>
    private void SwitchToGameOver() {
        if(Config.competitionType == RaceCategory.Normal)
            SwitchPage(UIPageName.Page7GameOver);
        else {
            ComponentFactory.Get<Page17MainPage>().Reset();
            trPages.FindChild("ChampionshipGameOver").gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Performs the switch without touching dictCurrPrev, which is why Back calls it directly.
    /// Entering game over from the refit page lands on the show page instead, after the main page
    /// is reset.
    /// </summary>
    static void turnToPage(UIPageName pageName) {
        if (pageName == UIPageName.Page17MainPage) {
            Config.CurrentMode = GameMode.MainPlayMode;
        }else if (pageName == UIPageName.Page7GameOver) {
            ComponentFactory.Get<Page17MainPage>().ResetBySaveme();
            if(currPageName == UIPageName.Page11RefitPage)
                pageName = UIPageName.Page3ShowPage;
        }
        
        lastPageName = currPageName;
        currPageName = pageName;
        
        Transform trPage = trPages.FindChild(pageName.ToString());
        
        // The page objects are swapped only when the target's name differs from the active page's.
        if (currActivePage == null || trPage.gameObject.name != currActivePage.name) {
            if (currActivePage != null && currActivePage.gameObject.activeSelf) {
                currActivePage.gameObject.SetActive(false);
            }

            if (!trPage.gameObject.activeSelf) {
                trPage.gameObject.SetActive(true);
            }
            
            currActivePage = trPage;

            if (pageName == UIPageName.Page1HomePage || 
                pageName == UIPageName.Page2NewbiePacks || 
                pageName == UIPageName.Page17MainPage ||
                pageName == UIPageName.Page7GameOver) {
                showTitleMenu(false);
            } else {
                showTitleMenu();
            }
        }
    }
    
    public static void Back() {
        if(UIPageBase.Back())
            return;
        
        // Game over, the newbie pack and the main play page ignore the back key here; unlisted
        // pages use their recorded return target or else the previous page.
        switch(currPageName) {
        case UIPageName.Page3ShowPage:
            turnToPage(UIPageName.Page1HomePage);
            break;
        case UIPageName.Page4SelectScenes:
            turnToPage(UIPageName.Page3ShowPage);
            break;
        case UIPageName.Page5ModePage:
            turnToPage(UIPageName.Page4SelectScenes);
            break;
        case UIPageName.Page6BeginGame:
            if(Config.competitionType == RaceCategory.Normal)
                turnToPage(UIPageName.Page5ModePage);
            else
                turnToPage(UIPageName.Page3ShowPage);
            break;
        case UIPageName.Page10BuyMoto:
            turnToPage(UIPageName.Page3ShowPage);
            break;
        case UIPageName.Page2NewbiePacks:
        case UIPageName.Page7GameOver:
        case UIPageName.Page17MainPage:
            break;
        default:
            if(dictCurrPrev.ContainsKey(currPageName))
                turnToPage(dictCurrPrev[currPageName]);
            else
                turnToPage(lastPageName);
            break;
        }
    }
}
