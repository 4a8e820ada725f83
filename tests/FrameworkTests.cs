/*
 * Tests the shared K_ framework pieces outside any game scene: stacking timed buffs, action
 * registries keyed by certificate, drag and drop between items and bars, bar cooldowns, audio
 * volume, sprite digits, colour gradients, interval timers, effects, camera letterboxing, language
 * labels, string and transform helpers, touch detection, saved client and player data, and the
 * test panel. Time moves only through Host.Frame and Host.Wait, so waits are chosen to land just
 * before or just after a deadline. Pointer input is fed one frame at a time, with a press flag, a
 * release flag and a screen position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZaltaRex.String;

public class FrameworkTests : GameTest
{
    private static K_BuffManager Buffs(bool isOnly, Transform target, List<string> ended)
    {
        // Each K_BuffEffectType needs a prefab under BuffEffectPath, so an empty one is registered
        // for every type before Initial.
        foreach (string name in Enum.GetNames(typeof(K_BuffEffectType)))
            Host.Prefab(K_PubType.BuffEffectPath + "/" + name, go => { });
        K_BuffManager.Initial(1);
        var buffs = new K_BuffManager();
        // The end callback joins certificate and value into one string, such as "slow5", so both
        // can be checked at once.
        buffs.Set(isOnly, target, (certificate, value) => ended.Add(certificate + value));
        return buffs;
    }

    [Fact]
    public void F1_Buffs_StackUpToTheirMax_RefreshTheirDuration_AndEndWithTheSum()
    {
        var target = new GameObject("Target").transform;
        var ended = new List<string>();
        K_BuffManager buffs = Buffs(false, target, ended);
        int ticks = 0;
        // A second add of the same certificate stacks its value (2 + 3 = 5) and restarts the
        // timer. Once the stack limit is reached, a further add only refreshes the duration. After
        // the refresh at 0.8 s the buff ends between 1.5 and 2.0 s.
        Assert.Equal(K_BuffAddType.Success, buffs.Add(K_BuffEffectType.DB_IceSlow, "slow", 2, 2, 1, () => ticks++, 0.2f));
        Host.Wait(0.8f);
        Assert.Equal(K_BuffAddType.Success, buffs.Add(K_BuffEffectType.DB_IceSlow, "slow", 3, 2, 1));
        Assert.Equal(K_BuffAddType.UpdateDuration, buffs.Add(K_BuffEffectType.DB_IceSlow, "slow", 3, 2, 1));
        K_BuffData data = buffs.GetData("slow");
        Assert.Equal(5, data.value);
        // The effect sits under the target and stays active while the buff lasts.
        Assert.Same(target, data.effect.transform.parent);
        Assert.True(data.effect.activeSelf);
        Host.Wait(0.7f);
        Assert.Empty(ended);
        Host.Wait(0.5f);
        Assert.InRange(ticks, 5, 8);
        Assert.False(data.effect.activeSelf);
        Assert.Equal(new[] { "slow5" }, ended);
        // After the end, GetData still returns an entry, but one whose certificate is null.
        Assert.Null(buffs.GetData("slow").certificate);
    }

    [Fact]
    public void F1_OnlyBuffs_ShareOneEffect_AndCloseEndsThemAll()
    {
        var target = new GameObject("Target").transform;
        var ended = new List<string>();
        K_BuffManager buffs = Buffs(true, target, ended);
        // In only mode both buffs share one effect child of the target, and Close ends them in the
        // order they were added.
        buffs.Add(K_BuffEffectType.DB_Coma, "a", 1, 1, -1);
        buffs.Add(K_BuffEffectType.B_AddSpeed, "b", 2, 1, -1);
        Assert.Equal(1, target.childCount);
        Host.Wait(2);
        buffs.Close();
        Assert.Equal(new[] { "a1", "b2" }, ended);
        Assert.False(target.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void F2_ActionRegistries_InvokeAllByCertificate_PassValuesOn_AndCountOnlyAdds()
    {
        string log = "";
        var plain = new K_ActionCtrl();
        // AddOnly keeps the first action for a certificate and ignores a later one with the same
        // certificate, so Invoke logs "ab", not "abB".
        plain.Add(new K_ActionAttributes("a", () => log += "a"));
        plain.AddOnly(new K_ActionAttributes("b", () => log += "b"));
        plain.AddOnly(new K_ActionAttributes("b", () => log += "B"));
        plain.Invoke();
        Assert.Equal("ab", log);
        // AddCoe1 adds up per certificate (0.5 + 0.25 = 0.75), and GetCoe2 gives back the 2 that
        // was set.
        plain.AddCoe1("a", 0.5f);
        plain.AddCoe1("a", 0.25f);
        plain.AddCoe2("a", 2);
        Assert.Equal(0.75f, plain.GetCoe1("a"));
        Assert.Equal(2, plain.GetCoe2("a"));
        // RemoveOnly("b") reports false, and with true as its second argument it reports true.
        Assert.False(plain.RemoveOnly("b"));
        Assert.True(plain.RemoveOnly("b", true));
        plain.Remove("a");
        Assert.Equal(0, plain.Count);

        // The generic registries pass their arguments to each action: 1, then 2 and "c", then 3,
        // "d" and true, each appended after "ab".
        var one = new K_ActionCtrl<int>();
        one.Add(new K_ActionAttributes<int>("x", v => log += v));
        one.Invoke(1);
        var two = new K_ActionCtrl<int, string>();
        two.Add(new K_ActionAttributes<int, string>("x", (v, s) => log += v + s));
        two.Invoke(2, "c");
        var three = new K_ActionCtrl<int, string, bool>();
        three.Add(new K_ActionAttributes<int, string, bool>("x", (v, s, b) => log += v + s + b));
        three.Invoke(3, "d", true);
        Assert.Equal("ab12c3dTrue", log);

        // Return-value registries chain, each action getting the previous result as its first
        // argument: (2 + 1) * 10 = 30, and (1 + 2 + 3) * 2 = 12.
        var re = new K_ActionReCtrl<int>();
        re.Add(new K_ActionReAttributes<int>("x", v => v + 1));
        re.Add(new K_ActionReAttributes<int>("y", v => v * 10));
        Assert.Equal(30, re.Invoke(2));
        var reThree = new K_ActionReCtrl<int, int, int>();
        reThree.Add(new K_ActionReAttributes<int, int, int>("x", (a, b, c) => a + b + c));
        reThree.Add(new K_ActionReAttributes<int, int, int>("y", (a, b, c) => a * b));
        Assert.Equal(12, reThree.Invoke(1, 2, 3));

        var seen = new List<bool>();
        var data = new K_ActionDataCtrl();
        // Across AddData, Invoke and Remove("d", true) the action sees isEnable as true, true,
        // then false.
        data.AddData(new K_ActionDataAttributes("d", new K_ActionDataAttributeData(), d => seen.Add(d.isEnable)));
        data.Invoke();
        data.Remove("d", true);
        Assert.Equal(new[] { true, true, false }, seen);
        Assert.Equal(0, data.Count);
    }

    /// <summary>
    /// Minimal subclasses let the generic drag base run. TestDrag logs each callback along with the
    /// bar's name.
    /// </summary>
    public class TestItem : K_DragItemBase { }
    public class TestBar : K_BarBase<string, int> { }
    public class TestDrag : K_DragBase<TestItem, TestBar>
    {
        public string log = "";
        protected override void NullDown() { log += "NullDown;"; }
        protected override void ItemDown(TestItem item) { log += "ItemDown;"; }
        protected override void ItemUp() { log += "ItemUp;"; }
        protected override void ItemDragUp(TestBar bar) { log += "ItemDragUp " + bar?.name + ";"; }
        protected override void BarDown(TestBar bar) { log += "BarDown " + bar.name + ";"; }
        protected override void BarUp() { log += "BarUp;"; }
        protected override void BarDragUp(TestBar bar) { log += "BarDragUp " + bar?.name + ";"; }
    }

    /// <summary>
    /// Builds a slot at a screen position with an Image icon, so the raycast can find it and the
    /// drag icon can copy its sprite.
    /// </summary>
    private static T Slot<T>(string name, Transform parent, float x, float y) where T : K_DragItemBase
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        T slot = go.AddComponent<T>();
        slot.icon = go.AddComponent<Image>();
        slot.icon.sprite = Resources.Load<Sprite>(name);
        return slot;
    }

    // Press on the object at (x, y), hold for the seconds, move to (toX, toY), release there.
    private static void Press(Component on, float x, float y, float seconds, float toX, float toY)
    {
        // Set the way the host sets it for a press that lands on that object.
        EventSystem.current.currentSelectedGameObject = on?.gameObject;
        Host.Frame(true, false, x, y);
        // Runs seconds * 60 held frames: 0.1 s gives 6 and 0.6 s gives 36, compared against the
        // 0.5 s downTimeMax.
        for (int i = 0; i < seconds * 60; i++) Host.Frame(false, false, x, y);
        Host.Frame(false, false, toX, toY);
        Host.Frame(false, true, toX, toY);
    }

    [Fact]
    public void F3_DragAndDrop_PressesReleasesAndDragsBetweenItemsAndBars()
    {
        Transform canvas = new GameObject("Canvas").transform;
        var scroll = new GameObject("Scroll").AddComponent<K_ModifyScrollRect>();
        scroll.content = new GameObject("Content").GetComponent<RectTransform>();
        var drag = new GameObject("Drag").AddComponent<TestDrag>();
        drag.transform.SetParent(canvas);
        drag.downTimeMax = 0.5f;
        drag.iconSize = 1;
        drag.modifySRs = new K_ModifyScrollRect[] { scroll };
        TestItem item = Slot<TestItem>("Item", canvas, 100, 100);
        TestBar bar = Slot<TestBar>("Bar1", canvas, 500, 500);
        TestBar other = Slot<TestBar>("Bar2", canvas, 700, 500);
        Host.Frame();
        // Holds shorter than downTimeMax count as plain clicks on the item and the bar, and a
        // press on nothing calls NullDown.
        Press(item, 100, 100, 0.1f, 100, 100);
        Press(bar, 500, 500, 0.1f, 500, 500);
        Press(null, 300, 300, 0, 300, 300);
        Assert.Equal("ItemDown;ItemUp;BarDown Bar1;BarUp;NullDown;", drag.log);

        drag.log = "";
        EventSystem.current.currentSelectedGameObject = item.gameObject;
        Host.Frame(true, false, 100, 100);
        // 35 held frames pass downTimeMax. The drag icon then shows the item's sprite, and the
        // scroll view ignores drags.
        for (int i = 0; i < 35; i++) Host.Frame(false, false, 100, 100);
        GameObject icon = Host.Find("DragIcon");
        Assert.Same(item.icon.sprite, icon.GetComponent<Image>().sprite);
        scroll.OnDrag(new PointerEventData(EventSystem.current) { delta = new Vector2(0, 10) });
        Assert.Equal(Vector2.zero, scroll.content.anchoredPosition);
        // The icon follows the pointer, and releasing over Bar1 hides it and calls ItemDragUp. A
        // long hold from Bar1 to Bar2 then gives BarDragUp Bar2.
        Host.Frame(false, false, 500, 500);
        Assert.Equal(new Vector3(500, 500, 0), icon.transform.position);
        Host.Frame(false, true, 500, 500);
        Assert.False(icon.activeSelf);
        Press(bar, 500, 500, 0.6f, 700, 500);
        Assert.Equal("ItemDown;ItemDragUp Bar1;BarDown Bar1;BarDragUp Bar2;", drag.log);
        // Once the drag ends, the scroll content moves by the drag delta again.
        scroll.OnDrag(new PointerEventData(EventSystem.current) { delta = new Vector2(0, 10) });
        Assert.Equal(new Vector2(0, 10), scroll.content.anchoredPosition);
    }

    [Fact]
    public void F3_Bars_SetCloseDisable_AndACooldownThatFillsDownToZero()
    {
        // CreateTimer before Set starts no cooldown. After Set, a 1 s timer blocks the bar while
        // the fill runs from 1 down to 0, near 0.5 at half time.
        TestBar bar = Slot<TestBar>("Bar", null, 0, 0);
        bar.cdImage = new GameObject("CD").AddComponent<Image>();
        bar.CreateTimer(1);
        Assert.False(bar.isCD);
        Sprite sprite = Resources.Load<Sprite>("Fire");
        bar.Set("player", 3, sprite);
        Assert.True(bar.IsUse());
        Assert.Equal(3, bar.data);
        bar.SetDisable(true);
        Assert.False(bar.IsUse());
        bar.SetDisable(false);
        bar.CreateTimer(1);
        Assert.False(bar.IsUse());
        Host.Wait(0.5f);
        Assert.InRange(bar.cdImage.fillAmount, 0.4f, 0.6f);
        Host.Wait(0.6f);
        Assert.Equal(0, bar.cdImage.fillAmount);
        Assert.True(bar.IsUse());
        bar.CreateTimer(1);
        Host.Wait(0.2f);
        // CloseTimer ends the cooldown at once with the fill at 0. Close(null) then blocks the bar
        // but keeps its sprite.
        bar.CloseTimer();
        Assert.Equal(0, bar.cdImage.fillAmount);
        Assert.True(bar.IsUse());
        bar.Close(null);
        Assert.False(bar.IsUse());
        Assert.Same(sprite, bar.GetSprite());
    }

    [Fact]
    public void F4_Audio_PlaysAtTheSavedVolume_RefreshesAndCancelsThePlayingSources()
    {
        // ConfirmVolume stores the clip volume in ClientData, and each K_AudioType plays a clip of
        // the same name at that volume.
        K_AudioManager.Initial();
        K_AudioManager.RefreshClipVolume(0.3f);
        K_AudioManager.ConfirmVolume();
        Assert.Equal(0.3f, JsonUtility.FromJson<K_ClientData>(PlayerPrefs.GetString("ClientData")).clipValue);
        var playing = new List<AudioSource>();
        foreach (K_AudioType type in Enum.GetValues(typeof(K_AudioType)))
        {
            playing.Add(K_AudioManager.Play(type));
            Assert.Equal(type.ToString(), playing[^1].clip.name);
            Assert.Equal(0.3f, playing[^1].volume);
        }
        // RefreshClipVolume changes sources still playing, checked on entries 1 to 8, and
        // CancelClipVolume returns them to the confirmed 0.3.
        K_AudioManager.RefreshClipVolume(0.8f);
        Assert.All(playing.GetRange(1, 8), s => Assert.Equal(0.8f, s.volume));
        K_AudioManager.CancelClipVolume();
        Assert.All(playing.GetRange(1, 8), s => Assert.Equal(0.3f, s.volume));
        // After 1.1 s the Jump source's object is gone.
        Host.Wait(1.1f);
        Assert.Null(Host.Find("Audio: Jump"));
        K_AudioManager.RefreshClipVolume(1);
        K_AudioManager.ConfirmVolume();
    }

    [Fact]
    public void F5_SpriteTextColourGradientIntervalAndEffects()
    {
        var digits = new GameObject("Digits").AddComponent<K_SpriteText>();
        digits.image = new Image[4];
        for (int i = 0; i < 4; i++) digits.image[i] = new GameObject("D" + i).AddComponent<Image>();
        for (int i = 0; i < 10; i++) digits.sprite[i] = Resources.Load<Sprite>(i.ToString());
        // SetText puts the lowest digit first: 305 shows 5, 0, 3 in images 0 to 2 and switches off
        // the unused fourth image.
        digits.SetText(305);
        Assert.Equal("503", digits.image[0].sprite.name + digits.image[1].sprite.name + digits.image[2].sprite.name);
        Assert.False(digits.image[3].enabled);

        // Three colours spread evenly over 0 to 1, so 0.25 lies halfway from red to green and 0.75
        // halfway from green to blue.
        var gradient = new K_Color(new[] { Color.red, Color.green, Color.blue });
        Assert.Equal(Color.red, gradient.GetColor(0));
        Assert.Equal(new Color(0.5f, 0.5f, 0), gradient.GetColor(0.25f));
        Assert.Equal(new Color(0, 0.5f, 0.5f), gradient.GetColor(0.75f));
        Assert.Equal(Color.blue, gradient.GetColor(1));

        // A 0.1 s interval reports on every sixth frame, frames 6, 12 and so on up to 30.
        var interval = new K_UpdateTimer(0.1f);
        var hits = new List<int>();
        for (int i = 1; i <= 30; i++)
        {
            Host.Frame();
            if (interval.isUpdate()) hits.Add(i);
        }
        Assert.Equal(new[] { 6, 12, 18, 24, 30 }, hits);

        var effect = new GameObject("Effect");
        effect.SetActive(false);
        // The time is set while the effect is inactive. Once activated it turns itself off after
        // 0.5 s, still on at 0.45 s and off by 0.55 s.
        effect.AddComponent<K_EffectCtrl>().time = 0.5f;
        effect.SetActive(true);
        Host.Wait(0.45f);
        Assert.True(effect.activeSelf);
        Host.Wait(0.1f);
        Assert.False(effect.activeSelf);
        var target = new GameObject("Target").AddComponent<K_EffectTargetCtrl>();
        target.gameObject.SetActive(false);
        bool hit = false;
        // Set activates the target and keeps the callback, and AnimEvent calls it and then
        // deactivates the target.
        target.Set(() => hit = true);
        Assert.True(target.gameObject.activeSelf);
        target.AnimEvent();
        Assert.True(hit);
        Assert.False(target.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1200, 0.125f, 0, 0.75f, 1)]
    [InlineData(600, 0, 1 / 6f, 1, 2 / 3f)]
    public void F5_CameraRange_LetterboxesToNineBySixteen(int width, float x, float y, float w, float h)
    {
        // The expected rects fit a screen 1600 high. At 1200 wide the 9:16 area is 900 wide, so
        // its width is 0.75 starting at x 0.125. At 600 wide it is about 1067 high, so its height
        // is 2/3 starting at y 1/6.
        Screen.width = width;
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<K_CameraRange>();
        Host.Frame();
        Assert.Equal(new[] { x, y, w, h }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }, new FloatEquality());
    }

    /// <summary>
    /// Floats match within 1e-4, so values like 1/6 compare equal. The constant hash keeps hashing
    /// from separating near-equal values.
    /// </summary>
    private class FloatEquality : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return Math.Abs(a - b) < 1e-4; }
        public int GetHashCode(float v) { return 0; }
    }

    [Fact]
    public void F5_LanguageLabelsStringsTransformsAndTouch()
    {
        // After one frame the label's Text shows the chinese string.
        var label = new GameObject("Label").AddComponent<K_LanguageCtrl>();
        label.chinese = "開始";
        label.english = "Start";
        Host.Frame();
        Assert.Equal("開始", label.text.text);

        Assert.Equal("<color=#00FF00>x</color>", "x".Color(EColor.Green));
        Assert.Equal("<color=#666666>x</color>", "x".Color(EColor.Gray));
        Assert.Equal("<color=#FF8800>x</color>", "x".Color("FF8800"));
        Assert.Equal("<size=20>x</size>", "x".Size(20));
        Assert.Equal(25, 0.25f.ToPercentage());
        // ChangeDownloadUrl turns a share link into a direct download built from its file id, and
        // leaves other strings unchanged.
        Assert.Equal("https://drive.google.com/uc?export=download&id=ID", "https://drive.google.com/file/d/ID/view?usp=sharing".ChangeDownloadUrl());
        Assert.Equal("plain", "plain".ChangeDownloadUrl());
        Text text = label.text;
        // Set replaces the text and Add appends on the same line. A count of 2 puts two line
        // breaks before "c" and 0 puts none, giving "ab\n\ncd".
        text.Clear();
        text.Set("a");
        text.Add("b");
        text.Add("c", 2);
        text.Add("d", 0);
        Assert.Equal("ab\n\ncd", text.text);

        Transform parent = new GameObject("Parent").transform;
        parent.position = new Vector3(5, 5, 0);
        Transform child = new GameObject("Child").transform;
        child.localScale = new Vector3(3, 3, 3);
        child.SetParent(parent);
        // DefaultTransform resets the child's local placement and scale, so it sits at its
        // parent's (5, 5, 0) with scale 1.
        child.DefaultTransform();
        Assert.Equal(parent.position, child.position);
        Assert.Equal(Vector3.one, child.localScale);

        // IsTouch reports whether the current press lies over an Image: (120, 90) is over the
        // button at (100, 100), while (400, 400) is not.
        var button = new GameObject("Button").AddComponent<Image>();
        button.transform.position = new Vector3(100, 100, 0);
        Host.Frame(true, false, 120, 90);
        Assert.True(ZaltaRex.UI.TouchUGUI.IsTouch());
        Host.Frame(true, false, 400, 400);
        Assert.False(ZaltaRex.UI.TouchUGUI.IsTouch());
    }

    [Fact]
    public void F6_ClientAndPlayerData_SaveAndLoadBack()
    {
        K_ClientData client = K_ClientData.instance;
        client.SetBuyNoAdmob();
        client.SetLanguage(Language.English);
        client.SetClipValue(0.4f);
        K_PlayerData.instance.recordFinish = 9;
        // InitialPlayerData starts empty player data before the save, so Load brings back 0
        // finishes with the client settings kept, and installs a new instance.
        client.InitialPlayerData();
        client.SavePlayerData();
        client.Load();
        Assert.NotSame(client, K_ClientData.instance);
        Assert.True(K_ClientData.instance.isBuyNoAdmob);
        Assert.Equal(Language.English, K_ClientData.instance.language);
        Assert.Equal(0.4f, K_ClientData.instance.clipValue);
        Assert.Equal(0, K_PlayerData.instance.recordFinish);
        Assert.Same(K_ClientData.instance.playerData, K_PlayerData.instance);

        var other = new K_PlayerData { recordFinish = 2 };
        // SetPlayerData makes the given object the instance, and InitialPlayerData on it replaces
        // the instance with a fresh one.
        K_PlayerData.instance.SetPlayerData(other);
        Assert.Same(other, K_PlayerData.instance);
        other.InitialPlayerData();
        Assert.NotSame(other, K_PlayerData.instance);

        K_PlayerBattleData battle = K_PlayerBattleData.instance;
        // Empty battle data saves as "{}", and Load installs a new instance.
        battle.Save();
        battle.Load();
        Assert.Equal("{}", PlayerPrefs.GetString("PlayerBattleData"));
        Assert.NotSame(battle, K_PlayerBattleData.instance);
    }

    [Fact]
    public void F6_RecordSave_MoreFinishes_OrAsManyInALongerWholeSecondTime()
    {
        K_PlayerData data = K_PlayerData.instance;
        // RecordSave keeps whole seconds, so 10.9 stores 10. With equal finishes a longer time
        // wins: 10.5 (10) fails and 11.2 (11) succeeds. One finish at 100 s loses to two, and
        // three finishes at 1 s win.
        Assert.True(data.RecordSave(2, 10.9));
        Assert.Equal(10, data.recordTime);
        Assert.False(data.RecordSave(2, 10.5));
        Assert.True(data.RecordSave(2, 11.2));
        Assert.False(data.RecordSave(1, 100));
        Assert.True(data.RecordSave(3, 1));
        Assert.Equal(3, data.recordFinish);
        Assert.Equal(1, data.recordTime);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void F7_TestPanel_KeptWhenTesting_DestroyedOtherwise(bool isTest)
    {
        // Loading the registered scene runs this builder. TestContent stays only when isTest is
        // set, and OnHideBtn then toggles it off and back on.
        Host.RegisterScene("Test", () =>
        {
            var ctrl = new GameObject("TestGPG").AddComponent<TestGPGCtrl>();
            ctrl.isTest = isTest;
            ctrl.content = new GameObject("TestContent");
            ctrl.content.transform.SetParent(ctrl.transform);
        });
        SceneManager.LoadScene("Test");
        Assert.Equal(isTest, Active("TestContent"));
        if (!isTest) return;
        Find("TestGPG").GetComponent<TestGPGCtrl>().OnHideBtn();
        Assert.False(Active("TestContent"));
        Find("TestGPG").GetComponent<TestGPGCtrl>().OnHideBtn();
        Assert.True(Active("TestContent"));
    }
}
