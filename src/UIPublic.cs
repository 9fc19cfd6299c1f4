/*
 * Shared UI helpers kept in statics: three hint popups, and an index of every UISprite under the
 * Sprites child, keyed by sprite name. Awake must run before ShowHint or any lookup in Sprites or
 * HeadIcon. The shorter ShowHint overloads default to the Move hint at height 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPublic : MonoBehaviour {

    public enum HintType
    {
        Move,
        Scale,
        Stretch
    }

    static GameObject hintMove;
    static GameObject hintScale;
    static GameObject hintStretch;
    
    public static List<UISprite> HeadIcon = new List<UISprite>();
    public static Dictionary<string, UISprite> Sprites = new Dictionary<string, UISprite>();
    
    void Awake(){
        hintMove = transform.FindChild("Hint/HintMove").gameObject;
        hintScale = transform.FindChild("Hint/HintScale").gameObject;
        hintStretch = transform.FindChild("Hint/HintStretch").gameObject;
        AddSprites(transform.FindChild("Sprites"));

        // Sprites named competitive_head_1 to competitive_head_10 must exist under Sprites, or the
        // dictionary lookup throws; HeadIcon index 0 holds head 1.
        for (int i = 1; i <= 10; i ++) {
            HeadIcon.Add(Sprites["competitive_head_"+ i]);
        }
    }

    private void AddSprites(Transform tr) {
        for (int i = 0; i < tr.childCount; i++) {
            Transform child = tr.GetChild(i);
            UISprite sprite = child.GetComponent<UISprite>();
            
            if (sprite != null) {
                // On a repeated sprite name, the first sprite is kept and the later one is only
                // logged; the continue also skips walking that child's own children.
                if (Sprites.ContainsKey(sprite.spriteName)) {
                    Debug.LogError("重复的spriteName " + sprite.spriteName);
                    continue;
                }
                
                Sprites.Add(sprite.spriteName, sprite);
            }
            
            if (child.childCount > 0) {
                AddSprites(child);
            }
        }
    }
	public static void ShowHint(string text)
    {
        ShowHint(text, HintType.Move);
    }

    public static void ShowHint(string text, HintType hintType)
    {
        ShowHint(text, hintType, 0);
    }
    
    public static void ShowHint(string text, HintType hintType, int positionY)
    {
        GameObject hint = null;
        switch (hintType)
        {
            case HintType.Move:
                hint = hintMove;
                break;
            case HintType.Scale:
                hint = hintScale;
                break;
            case HintType.Stretch:
                hint = hintStretch;
                break;
        }

        // Only the vertical position is set; x and z are reset to 0 each time.
        hint.transform.localPosition = new Vector3(0, positionY, 0);
        hint.transform.FindChild("Label").GetComponent<UILabel>().text = text;
        hint.SetActive(true);
    }
}
