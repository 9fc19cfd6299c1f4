/*
 * Exercises effect and UI helper scripts and the object cache through the stub engine, moving time
 * with EngineHost.Wait and Step and reading back tint alpha, rotations, widget sizes, labels and
 * cache counts. The cache tests follow objects as they are added, handed out, marked free,
 * destroyed and cleared, and check that the setup page caches its bike animation template once per
 * name.
 */
using System;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
    [Fact]
    public void AlphaFlashWaitsPulsesThenHidesAtFullOpacity()
    {
        GameObject fx = new GameObject("fx");
        Renderer glow = Scene.Child(fx, "glow").AddComponent<Renderer>();
        glow.material.SetColor("_TintColor", Color.white);
        // With Reset(1, 2), the tint stays opaque at 0.9 s, has dropped to 0.9 or below at 1.1 s,
        // and by 3.1 s the object is inactive with alpha back at 1.
        fx.AddComponent<AlphaFlash>().Reset(1f, 2f);
        EngineHost.Wait(0.9f);
        Assert.Equal(1f, glow.material.GetColor("_TintColor").a);
        EngineHost.Wait(0.2f);
        Assert.InRange(glow.material.GetColor("_TintColor").a, 0f, 0.9f);
        EngineHost.Wait(2f);
        Assert.False(fx.activeSelf);
        Assert.Equal(1f, glow.material.GetColor("_TintColor").a);
    }

    [Fact]
    public void GuangControlRollsWithTheCameraPitch()
    {
        Start();
        Transform light = new GameObject("light").AddComponent<GuangControl>().transform;
        EngineHost.Step();
        float pitch = GameObject.FindGameObjectWithTag("CameraControl").transform.rotation.eulerAngles.x;
        // For a camera pitch of 15 degrees, the expected roll is 90 + (15 − 10) × 2 = 100, with
        // yaw held at 90; both are compared to two decimals.
        Assert.Equal(90f + (pitch - 10f) * 2f, light.rotation.eulerAngles.z, 2);
        Assert.Equal(90f, light.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void UIKeepAspectSizesEveryWidgetBelowItByTheRatio()
    {
        UISwitcher.aspectRatio = 1.25f;
        GameObject panel = new GameObject("panel");
        UISprite sprite = Scene.Child(panel, "a", typeof(UISprite)).GetComponent<UISprite>();
        UILabel label = Scene.Child(panel, "a/b", typeof(UILabel)).GetComponent<UILabel>();
        sprite.height = 80;
        label.height = 40;
        panel.AddComponent<UIKeepAspect>();
        GameObject wide = new GameObject("wide");
        UISprite byWidth = Scene.Child(wide, "c", typeof(UISprite)).GetComponent<UISprite>();
        wide.AddComponent<UIKeepAspect>().aspectRatio = UIKeepAspect.AspectRatioSource.BasedOnWidth;
        EngineHost.Step();
        // With a ratio of 1.25, the height-based widgets get widths 80 × 1.25 = 100 and 40 × 1.25
        // = 50, the nested label included, while the width-based one keeps a width of 100 and gets
        // a height of 100 / 1.25 = 80.
        Assert.Equal(new[] { 100, 80, 50, 40, 100, 80 }, new[] { sprite.width, sprite.height, label.width, label.height, byWidth.width, byWidth.height });
    }

    [Fact]
    public void UIPublicKeepsTheFirstSpriteOfANameAndShowsHintsByType()
    {
        GameObject ui = new GameObject("ui");
        // The object is built inactive, so the stub only wakes UIPublic at SetActive(true), when
        // every child is already in place.
        ui.SetActive(false);
        foreach (string hint in new[] { "HintMove", "HintScale", "HintStretch" })
        {
            Scene.Child(ui, "Hint/" + hint + "/Label", typeof(UILabel));
        }
        for (int i = 0; i <= 10; i++)
        {
            // Sprites s0 and s1 share the name competitive_head_1, so eleven sprites give ten
            // names, and s0, the first, is the one kept.
            Scene.Child(ui, "Sprites/s" + i, typeof(UISprite)).GetComponent<UISprite>().spriteName = "competitive_head_" + Math.Max(i, 1);
        }
        ui.AddComponent<UIPublic>();
        ui.SetActive(true);
        Assert.Equal(10, UIPublic.HeadIcon.Count);
        Assert.Equal("s0", UIPublic.Sprites["competitive_head_1"].name);

        UIPublic.ShowHint("moved");
        UIPublic.ShowHint("scaled", UIPublic.HintType.Scale, 40);
        Assert.Equal("moved", ui.transform.FindChild("Hint/HintMove/Label").GetComponent<UILabel>().text);
        Assert.Equal("scaled", ui.transform.FindChild("Hint/HintScale/Label").GetComponent<UILabel>().text);
        Assert.Equal(40f, ui.transform.FindChild("Hint/HintScale").localPosition.y);
    }

    [Fact]
    public void ThePoolHandsOutFreeObjectsOnceAndForgetsOrDestroysThem()
    {
        GameObject a = new GameObject("a"), b = new GameObject("b");
        ResourceName car = default(ResourceName);
        GlobalCacheSys.AddCacheGameObject(a, car, GlobalCacheType.GameObjectCache);
        GlobalCacheSys.AddCacheGameObject(b, car, GlobalCacheType.GameObjectCache);
        Assert.Throws<ArgumentException>(() => GlobalCacheSys.AddCacheGameObject(a, car, GlobalCacheType.GameObjectCache));
        // Both objects count as in use once added, so nothing is handed out until b is marked
        // free. After that, b is handed out once, and GetGameObjectIgnoreIsUse returns an object
        // without freeing any.
        Assert.Null(GlobalCacheSys.GetGameObject(car));
        GlobalCacheSys.SetGameObjectIsUsed(b.GetInstanceID(), false);
        Assert.Same(b, GlobalCacheSys.GetGameObject(car));
        Assert.Null(GlobalCacheSys.GetGameObject(car));
        Assert.NotNull(GlobalCacheSys.GetGameObjectIgnoreIsUse(car));
        Assert.Null(GlobalCacheSys.GetGameObject(car));
        Assert.Equal(2, GlobalCacheSys.GetGameObjects(GlobalCacheType.GameObjectCache).Count);

        // An unknown id of -1 is expected not to throw, and destroying a takes effect only after a
        // frame.
        GlobalCacheSys.DestroyGameObject(-1);
        GlobalCacheSys.DestroyGameObject(a.GetInstanceID());
        EngineHost.Step();
        Assert.Null(GameObject.Find("a"));
        // Clearing another cache type leaves the one remaining object counted; clearing
        // GameObjectCache drops the count to 0, but b stays in the scene.
        GlobalCacheSys.ClearAllCache((GlobalCacheType)1);
        Assert.Equal(1, GlobalCacheSys.GetObjectCacheCount());
        GlobalCacheSys.ClearAllCache(GlobalCacheType.GameObjectCache);
        Assert.Equal(0, GlobalCacheSys.GetObjectCacheCount());
        Assert.NotNull(GameObject.Find("b"));
    }

    [Fact]
    public void TheSetupPageLoadsTheBikeAnimationTemplateOnceAndASecondTemplateOfANameThrows()
    {
        Start();
        Assert.Null(GlobalCacheSys.GetOrignalObject(OrignalObjectName.MotoAnimation));
        ToRaceSetup();
        GameObject template = GlobalCacheSys.GetOrignalObject(OrignalObjectName.MotoAnimation);
        Assert.NotNull(template.GetComponent<Animation>());
        Assert.Same(template, Resource.GetGameObject("Props/MotoAnimation", OrignalObjectName.MotoAnimation));
        Assert.Equal(1, GlobalCacheSys.GetOrignalCacheCount());
        Assert.Throws<ArgumentException>(() => GlobalCacheSys.AddCacheGameOrignalObject(OrignalObjectName.MotoAnimation, new GameObject("other")));
    }

    [Fact]
    public void AClearedTemplateIsKeptByTheEngineSoTheCarouselStillTurns()
    {
        GameConfig.Motos[2].Unlocked = true;
        Start();
        Resource.GetGameObject("Props/MotoAnimation", OrignalObjectName.MotoAnimation);
        // The template is a loaded asset, so the engine logs an error and keeps it, and the next
        // visit to the setup page still finds it with its Animation.
        Assert.Contains("Destroying assets is not permitted", Logged(() => GlobalCacheSys.ClearObjectByOrignalCache(OrignalObjectName.MotoAnimation)));
        EngineHost.Step();
        ToRaceSetup();
        Assert.NotNull(GlobalCacheSys.GetOrignalObject(OrignalObjectName.MotoAnimation).GetComponent<Animation>());
        Tap("Page6BeginGame/CenterButton/RightButton");
        Assert.Equal(2, GameConfig.Motos.CurrentIndex);
    }

    [Fact]
    public void DestoryRemovesItsObjectAfterItsTime()
    {
        GameObject tip = new GameObject("tip");
        // With destoryTime at 1, the object is still there at 0.9 s and gone at 1.1 s.
        tip.AddComponent<Destory>().destoryTime = 1f;
        EngineHost.Wait(0.9f);
        Assert.NotNull(GameObject.Find("tip"));
        EngineHost.Wait(0.2f);
        Assert.Null(GameObject.Find("tip"));
    }
}
