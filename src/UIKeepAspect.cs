/*
 * In play and in the editor, Start walks every descendant of this object depth first and makes
 * each UISprite and UILabel keep its aspect ratio by height or by width, as chosen in the
 * inspector, using UISwitcher.aspectRatio. The object itself is not changed, and any exception
 * during the walk is silently dropped.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIKeepAspect : MonoBehaviour {
    /// <summary>
    /// Inspector-facing copy of UIWidget's setting, translated to UIWidget's enum in Start.
    /// </summary>
    public enum AspectRatioSource {
        BasedOnWidth,
        BasedOnHeight
    }
    
    public AspectRatioSource aspectRatio = AspectRatioSource.BasedOnHeight;
    
    void Start () {
        try {
            UIWidget.AspectRatioSource keepAspectRatio = aspectRatio == AspectRatioSource.BasedOnHeight ? 
                UIWidget.AspectRatioSource.BasedOnHeight : UIWidget.AspectRatioSource.BasedOnWidth;
            
            UpdateWidget(transform, keepAspectRatio);
        } catch {}
    }

    private void UpdateWidget(Transform trObj, UIWidget.AspectRatioSource keepAspectRatio){
        for (int i = 0; i < trObj.childCount; i++) {
            Transform trChild = trObj.GetChild(i);
            if(trChild.childCount > 0){
                UpdateWidget(trChild, keepAspectRatio);
            }
            UISprite sprite = trChild.GetComponent<UISprite>();
            
            if (sprite != null) {
                sprite.keepAspectRatio = keepAspectRatio;
                sprite.autoResizeBoxCollider = true;
                sprite.aspectRatio = UISwitcher.aspectRatio;
                
                // The settings above must be in place first, because the dimensions are then
                // reapplied from the kept side only.
                if (keepAspectRatio == UIWidget.AspectRatioSource.BasedOnHeight) {
                    sprite.SetDimensions(0, sprite.height);
                } else if (keepAspectRatio == UIWidget.AspectRatioSource.BasedOnWidth) {
                    sprite.SetDimensions(sprite.width, 0);
                }
            }
            
            UILabel label = trChild.GetComponent<UILabel>();
            
            if (label != null) {
                label.keepAspectRatio = keepAspectRatio;
                label.autoResizeBoxCollider = true;
                label.aspectRatio = UISwitcher.aspectRatio;
                
                if (keepAspectRatio == UIWidget.AspectRatioSource.BasedOnHeight) {
                    label.SetDimensions(0, label.height);
                } else if (keepAspectRatio == UIWidget.AspectRatioSource.BasedOnWidth) {
                    label.SetDimensions(label.width, 0);
                }
            }
        }
    }
}
