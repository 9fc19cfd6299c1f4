/*
 * Keeps a static list of pages that want the back key, newest first. hookBackKey moves a page to
 * the front without duplicating it, and Back asks only the front page, returning false when the
 * list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPageBase : MonoBehaviour {

    static List<UIPageBase> listPage = new List<UIPageBase>();
    
    protected void hookBackKey() {
        if (listPage.Contains(this)) {
            listPage.Remove(this);
        }
        
        listPage.Insert(0, this);
    }
    
    protected void unhookBackKey() {
        if (listPage.Contains(this)) {
            listPage.Remove(this);
        }
    }
    
    public static bool Back() {
        if (listPage.Count > 0) {
            return listPage[0].OnBack();
        }
        
        return false;
    }
    
    protected virtual bool OnBack() {
        return false;
    }
    
}
