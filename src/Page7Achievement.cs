/*
 * The close button and the back key both hide this page, switch to PageAfterClosing and turn
 * background sound back on. The back key is hooked only while the page is enabled.
 */
using UnityEngine;

public class Page7Achievement : UIPageBase {

    // Default After Closing...
    public static UIPageName PageAfterClosing = UIPageName.Page5ModePage;

	void Awake () {
        GameObject button = transform.FindChild("Close").gameObject;
        UIEventListener.Get(button).onClick = onClickClose;
	}

    private void onClickClose(GameObject btn){
      this.gameObject.SetActive(false);
      UISwitcher.SwitchPage(PageAfterClosing);
      ComponentFactory.Get<SoundManager>().PlayBGSound(true);
    }

    void OnEnable()
    {
        hookBackKey();
    }

    void OnDisable()
    {
        unhookBackKey();
    }

    protected override bool OnBack()
    {
        onClickClose(null);
        return true;
    }
}
