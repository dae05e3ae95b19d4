/*
 * Exercises the popup sizing, meridian selection, red text flow, panel reset, screen layout and
 * scroll bar components. Each test builds a small scene tree under a root with Host helpers, wires
 * fields, activates the root and asserts positions, sprites, flags and static values. Several
 * components share static state: PopupControl size flags and BrDefaultValue, TextFlow line numbers
 * and scroll position, Select12pm active points, and L_SideMenu language. Tests set these statics
 * before building. Roots are activated only after their fields are wired, and a test that builds a
 * second tree deactivates the first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TextTests : Host
{
    /// <summary>
    /// Builds a tagged panel holding one named holder with a Line child per count, so Popup's
    /// contentLines and originLines end up as the number of Line children.
    /// </summary>
    static GameObject Panel(GameObject root, string name, string tag, string child, int lines)
    {
        var panel = Obj(name, root, tag);
        var holder = Obj(child, panel);
        for (int i = 0; i < lines; i++) Obj("Line" + i, holder);
        return panel;
    }

    /// <summary>
    /// Each camera sits under its own Root parent and carries a UIDraggableCamera; the size test
    /// compares those parents against each camera's rootForBounds.
    /// </summary>
    static Camera TextCamera(GameObject root, string name)
    {
        var camera = Add<Camera>(Obj(name + "Root", root), name);
        camera.gameObject.AddComponent<UIDraggableCamera>();
        return camera;
    }

    /// <summary>The popup with its content and origin panels, anchors, size button image and both text cameras.</summary>
    static PopupControl Popup(GameObject root, int contentLines, int originLines)
    {
        (L_SideMenu.TextLevel, L_SideMenu.ContentLanguage, PopupControl.BrDefaultValue) = ("expert", "kor", -1000);
        // The content holder is named expert_kor to match the TextLevel and ContentLanguage set
        // just above; BrDefaultValue -1000 is where the bars return in the full-size assertions.
        Panel(root, "Text", "TextContent", "expert_kor", contentLines);
        Panel(root, "OriginPanel", "OriginTextPanel", "Origin", originLines);
        var popup = Add<PopupControl>(root, "Popup");
        popup.gameObject.AddComponent<TweenPosition>();
        (popup.Br, popup.BrOrigin, popup.BtnImg, popup.SmallPositonY) = (Obj("Br", root), Obj("BrOrigin", root), Add<UISprite>(root, "SizeImg").gameObject, 10);
        // BrOrigin starts at -900, unlike Br, so the later check that both read -1140 shows that
        // both are moved.
        popup.BrOrigin.transform.localPosition = new Vector3(0, -900, 0);
        (popup.ContentCam, popup.OriginCam) = (TextCamera(root, "ContentCamera"), TextCamera(root, "OriginCamera"));
        return popup;
    }

    [Fact]
    public void PopupSize()
    {
        var root = Root("UI");
        // Uses 12 content lines against 4 origin lines, with OriLineNum 5 and FullSize false set
        // right before the first call.
        var popup = Popup(root, 12, 4);
        root.SetActive(true);
        PopupControl.FullSize = false;
        TextFlow.OriLineNum = 5;

        // PopupSizeSet flips FullSize on each call; from false this call expects sprite
        // Size_small, scrolling locked, the popup and its tween start at 240, and both bars at
        // -1140.
        popup.PopupSizeSet();
        Assert.Equal((240f, "Size_small", true, true), (popup.FullPostionY, popup.BtnImg.GetComponent<UISprite>().spriteName, PopupControl.DoNotScroll, PopupControl.FullSize));
        Assert.Equal((240f, 240f, -1140f, -1140f), (popup.GetComponent<TweenPosition>().from.y, popup.transform.localPosition.y, popup.Br.transform.localPosition.y, popup.BrOrigin.transform.localPosition.y));
        // With content longer than origin, the origin camera's drag bounds are the content
        // camera's parent; the tall case below expects the reverse.
        Assert.Same(popup.ContentCam.transform.parent, popup.OriginCam.GetComponent<UIDraggableCamera>().rootForBounds);

        // The second call flips back: bars return to -1000, the popup returns to SmallPositonY 10,
        // and both cameras go to -290.1, which is -146.1 lowered by three 48-unit steps.
        popup.PopupSizeSet();
        Assert.Equal(("Size_full", false, false), (popup.BtnImg.GetComponent<UISprite>().spriteName, PopupControl.DoNotScroll, PopupControl.FullSize));
        Assert.Equal((-1000f, -1000f, 10f), (popup.Br.transform.localPosition.y, popup.BrOrigin.transform.localPosition.y, popup.transform.localPosition.y));
        Assert.Equal(-146.1f - 48 * 3, popup.ContentCam.transform.localPosition.y, 3);
        Assert.Equal(-146.1f - 48 * 3, popup.OriginCam.transform.localPosition.y, 3);

        // The earlier root is deactivated before the next one is built, since every popup uses the
        // same names and tags.
        root.SetActive(false);
        var longRoot = Root("Long");
        // Uses 3 content against 25 origin lines; FullPostionY becomes 512 and the content camera
        // moves down by half of that, 256, from where it stood.
        var tall = Popup(longRoot, 3, 25);
        longRoot.SetActive(true);
        float y = tall.ContentCam.transform.localPosition.y;
        tall.PopupSizeSet();
        Assert.Equal((512f, false, y - 256), (tall.FullPostionY, PopupControl.DoNotScroll, tall.ContentCam.transform.localPosition.y));
        Assert.Same(tall.OriginCam.transform.parent, tall.ContentCam.GetComponent<UIDraggableCamera>().rootForBounds);

        longRoot.SetActive(false);
        var evenRoot = Root("Even");
        var even = Popup(evenRoot, 8, 8);
        evenRoot.SetActive(true);
        // Earlier calls flipped FullSize, so it is reset before the equal 8-and-8 case, which
        // expects 48.
        PopupControl.FullSize = false;
        even.PopupSizeSet();
        Assert.Equal(48f, even.FullPostionY);
    }

    [Fact]
    public void MeridianSelection()
    {
        (L_SideMenu.LanguageSet, Select12pm.PreNonePoints, Select12pm.ActivePoint1, Select12pm.ActivePoint2) = ("kor", null, null, null);
        var root = Root("UI");
        var popup = Popup(root, 3, 2);
        var text = root.transform.FindChild("Text").gameObject;
        var origin = root.transform.FindChild("OriginPanel").gameObject;
        // The assertions expect expert_kor shown and normal_kor hidden, matching the TextLevel
        // expert set by Popup.
        Obj("normal_kor", text);
        var pause = Add<L_SideMenu>(root, "Pause");
        Sprite(pause.gameObject, "Background", "pause_on");
        pause.PauseCheck = true;
        var size = Obj("Size", root);
        size.transform.localPosition = new Vector3(70, 0, 0);
        var shared = new[] { Obj("DrawLine", root), Add<UISprite>(root, "Sub1").gameObject, Add<UISprite>(root, "Sub2").gameObject, Obj("UI", root), Obj("OriginUI", root) };
        // Wires one meridian: its own 12pm-tagged line, a point with a nested spot renderer, an ex
        // point and one NonePoints collider. It also gets the panels, buttons and UI objects
        // shared by every meridian. Line, point and ExPoint start inactive.
        Select12pm Meridian(string name)
        {
            var s = Add<Select12pm>(root, name);
            (s.line, s.point, s.ExPoint, s.NonePoints, s.SubtitleName) = (Obj(name + " line", root, "12pm"), Obj(name + " point", root), Obj(name + " ex", root), new[] { Add<Collider>(root, name + " none").gameObject }, name);
            Paint(Obj("spot", Obj("group", s.point)), Color.white);
            (s.TextContent, s.OriginContent, s.ContentPopup, s.PauseBtn, s.SizeBtn) = (text, origin, popup.gameObject, pause.gameObject, size);
            (s.DrawLineObj, s.Subtitle1, s.Subtitle2, s.ContentUI, s.OriginContentUI) = (shared[0], shared[1], shared[2], shared[3], shared[4]);
            foreach (var o in new[] { s.line, s.point, s.ExPoint }) o.SetActive(false);
            return s;
        }
        var lu = Meridian("Lu");
        var li = Meridian("Li");
        // Set12pm is expected to blacken the rim of this Point-tagged object and untag it, and to
        // hide the 12dm-tagged object.
        var point = Obj("Twinkled", root, "Point");
        var twinkled = Paint(point, Color.white)[0];
        twinkled.SetColor("_RimColor", Color.white);
        var ex = Obj("12dm light", root, "12dm");
        root.SetActive(true);
        popup.ContentCam.transform.localPosition = new Vector3(0, -50, 0);

        lu.Set12pm();
        Assert.Equal((false, Color.black, "Untagged"), (ex.activeSelf, twinkled.GetColor("_RimColor"), point.tag));
        // The order matches the array: line, point, ExPoint, expert_kor, normal_kor, origin panel,
        // UI, OriginUI, DrawLine.
        Assert.Equal(new[] { true, true, true, true, false, true, true, true, false }, new[] { lu.line, lu.point, lu.ExPoint, text.transform.FindChild("expert_kor").gameObject,
            text.transform.FindChild("normal_kor").gameObject, origin, shared[3], shared[4], shared[0] }.Select(o => o.activeSelf));
        Assert.Equal(("title1Lukor", "title2Lukor"), (shared[1].GetComponent<UISprite>().spriteName, shared[2].GetComponent<UISprite>().spriteName));
        // The pause button takes the Size button's x of 70 while Size is hidden, and pause is
        // switched off together with its sprite.
        Assert.Equal((70f, false, false, "pause_off"), (pause.transform.localPosition.x, size.activeSelf, pause.PauseCheck, SpriteOf(pause)));
        Assert.Equal((false, false, "Size_full"), (PopupControl.FullSize, lu.NonePoints[0].collider.isTrigger, popup.BtnImg.GetComponent<UISprite>().spriteName));
        Assert.Equal((lu.point, lu.ExPoint), (Select12pm.ActivePoint1, Select12pm.ActivePoint2));

        // The rim is set white on lu's spot so that selecting li can be seen resetting it to
        // black.
        lu.point.transform.GetChild(0).GetChild(0).gameObject.renderer.material.SetColor("_RimColor", Color.white);
        (li.TextContent, li.ContentPopup) = (null, null);
        // Selecting li hides lu's line and ex point and turns lu's none collider back into a
        // trigger.
        li.Set12pm();
        Assert.Equal((false, false, true, true), (lu.line.activeSelf, lu.ExPoint.activeSelf, lu.NonePoints[0].collider.isTrigger, li.line.activeSelf));
        Assert.Equal(Color.black, lu.point.transform.GetChild(0).GetChild(0).gameObject.renderer.material.GetColor("_RimColor"));
        // BtnPanelOff and BtnPanelOn toggle the meridian's point.
        li.BtnPanelOff();
        Assert.False(li.point.activeSelf);
        li.BtnPanelOn();
        Assert.True(li.point.activeSelf);
    }

    [Fact]
    public void TextFlowsRedAndScrolls()
    {
        (TextFlow.ScrollPosY, PopupControl.FullSize, PopupControl.DoNotScroll) = (-146.1f, false, false);
        var root = Root("UI");
        var camera = Add<UIDraggableCamera>(root, "TextCamera");
        // first links to second through TextPart2, so the red flow continues from the content line
        // into the origin line; 100 and 30 are the per-line values given to TextLine.
        var first = TextLine(Obj("Line03", Obj("Content", root)), "Lu_text_3", 100, camera);
        var second = TextLine(Obj("Line07", Obj("Origin", root)), "Lu_text_7", 30, camera);
        (first.FirstSentence, first.TextPart2, second.FirstSentence, second.LineNumber) = (true, second.gameObject, true, 7);
        root.SetActive(true);
        UILabel Red(TextFlow t) => t.transform.FindChild("Red").GetComponent<UILabel>();

        // Red width starts at 40 and, by the assertions, grows 40 per frame: 80, then 120, passing
        // the first line's 100 while second stays 0. One frame later second starts at 40 and
        // OriLineNum takes its LineNumber 7.
        first.TextFlowEffect();
        Assert.Equal((40, 3f, -146.1f), (Red(first).width, TextFlow.ConLineNum, camera.transform.localPosition.y));
        Frames(2);
        Assert.Equal((120, 0), (Red(first).width, Red(second).width));
        Frames(1);
        Assert.Equal((40, 7f), (Red(second).width, TextFlow.OriLineNum));
        // After 80 frames the camera has scrolled to within 2 units below -290.1, which is three
        // 48-unit lines past -146.1.
        Frames(80);
        Assert.InRange(camera.transform.localPosition.y, -146.1f - 144 - 2, -146.1f - 144);

        // With FullSize true the camera jumps at once to -402.1, which is 256 below the start.
        PopupControl.FullSize = true;
        first.TextFlowEffect();
        Assert.Equal(-146.1f - 256, camera.transform.localPosition.y, 3);
        first.RedTextReset();
        Assert.Equal((0, 0), (Red(first).width, Red(second).width));
    }

    [Fact]
    public void ContentPanelGoesBackToTheTop()
    {
        var root = Root("UI");
        var panel = Add<UIPanel>(root, "Panel");
        (panel.transform.localPosition, panel.clipRange) = (new Vector3(5, -300, 1), new Vector4(1, 300, 3, 4));
        panel.gameObject.AddComponent<ContentPanelReset>();
        root.SetActive(true);
        Assert.Equal((new Vector3(5, 144, 1), new Vector4(1, -144, 3, 4)), (panel.transform.localPosition, panel.clipRange));
    }

    [Fact]
    public void LayoutPerScreenWidth()
    {
        var root = Root("UI");
        var tween = Add<TweenPosition>(root, "Panel");
        // Each tuple is a screen width with its expected BrDefaultValue, TextFlow.ScrollPosY and
        // tween target y.
        foreach (var (width, brDefault, scrollY, toY) in new[] { (720, -1344f, -306.5f, -550f), (800, -1216f, -243f, -500f), (480, -1243f, -254.7f, -510f) })
        {
            Screen.width = width;
            var s = Add<ScreenPositionSet>(root, "Popup" + width);
            (s.Panel, s.X_GalS3, s.Y_GalS3, s.scalX_s3, s.scalY_s3, s.X_5to8, s.Y_5to8, s.X_3to5, s.Y_3to5, s.scalX_3to5, s.scalY_3to5) = (tween.gameObject, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0.5f);
            root.SetActive(true);
            Assert.Equal((brDefault, scrollY, toY), (PopupControl.BrDefaultValue, TextFlow.ScrollPosY, tween.to.y));
            // Width 720 uses the GalS3 position and scale, 800 the 5to8 position with unit scale,
            // and 480 the 3to5 values; position z stays 0 and scale z stays 1.
            var expected = width == 720 ? (new Vector3(1, 2, 0), new Vector3(3, 4, 1)) : width == 800 ? (new Vector3(5, 6, 0), new Vector3(1, 1, 1)) : (new Vector3(7, 8, 0), new Vector3(9, 0.5f, 1));
            Assert.Equal(expected, (s.transform.localPosition, s.transform.localScale));
            root.SetActive(false);
        }
        // Width 1000 matches none of the cases: the position is kept, the object is deactivated,
        // and BrDefaultValue keeps the -1243 left by the 480 pass.
        Screen.width = 1000;
        var other = Add<ScreenPositionSet>(root, "FullWindow");
        other.transform.localPosition = new Vector3(9, 9, 9);
        root.SetActive(true);
        Assert.Equal((new Vector3(9, 9, 9), -1243f, false), (other.transform.localPosition, PopupControl.BrDefaultValue, other.gameObject.activeSelf));
    }

    [Fact]
    public void ScrollBoundsAreLogged()
    {
        var root = Root("UI");
        // Of five cameras, the last gets a UIDraggableCamera bounded by the content labels and
        // sits at y -40.
        var cameras = Enumerable.Range(0, 5).Select(i => Add<Camera>(root, "Camera" + i)).ToArray();
        var content = Obj("Content", root);
        Add<UILabel>(content, "Line1").height = 48;
        var lower = Add<UILabel>(content, "Line2");
        (lower.height, lower.transform.localPosition) = (48, new Vector3(0, -100, 0));
        cameras[4].gameObject.AddComponent<UIDraggableCamera>().rootForBounds = content.transform;
        cameras[4].transform.localPosition = new Vector3(0, -40, 0);
        var bar = Add<CameraScrollBar>(root, "ScrollBar");
        root.SetActive(true);
        var log = new StringWriter();
        var console = Console.Out;
        // Console output is captured so the line the scroll bar prints on OnDrag can be compared;
        // the original writer is restored before asserting.
        Console.SetOut(log);
        bar.gameObject.SendMessage("OnDrag");
        Console.SetOut(console);
        // 148 matches the 100-unit gap between the labels plus one 48-unit height, and -40 is the
        // draggable camera's y.
        Assert.Equal("148 : -40", log.ToString().Trim());
    }
}
