/*
 * Tests the menu buttons: the help and quit windows, the left side menu toggles, language and text
 * level, the right side tabs and the channel multi-select. Most checks read sprite names from a
 * child "Background" or "name" sprite through SpriteOf. The left and right menus keep language,
 * level, current text and previous tab in static fields that carry over between calls. Tests that
 * depend on those fields set them first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Host
{
    [Fact]
    public void HelpWindow()
    {
        var root = Root("UI");
        var help = Obj("Help", root);
        help.SetActive(false);
        var multi = Obj("Multi", root);
        var content = Obj("Content", root);
        content.SetActive(false);
        var multiPanel = Obj("MultiPanel", root);
        multiPanel.SetActive(false);
        var contentPanel = Obj("ContentPanel", root);
        // The help button lives under a "HelpFrame" parent, which HelpWindowOff is expected to
        // hide.
        var button = Add<HelpScript>(Obj("HelpFrame", root), "Close");
        (button.HelpWindow, button.MultiWindow, button.MultiWindowPanel, button.ContentWindow, button.ContentWindowPanel) =
            (help, multi, multiPanel, content, contentPanel);
        root.SetActive(true);

        button.HelpWindowActive();
        // Opening help shows the help window and the multi panel and hides the content panel.
        Assert.Equal((true, true, false), (help.activeSelf, multiPanel.activeSelf, contentPanel.activeSelf));

        content.SetActive(true);
        // Content is shown first so that the test can check HelpWindowOff hides it.
        button.HelpWindowOff();
        Assert.False(content.activeSelf);
        Assert.False(button.transform.parent.gameObject.activeSelf);

        button.HomePageLink();
        Assert.Equal("http://www.studio-home.example", Application.openedURL);
    }

    [Fact]
    public void QuitPrompt()
    {
        var root = Root("UI");
        var popup = Obj("QuitPopup", root);
        popup.SetActive(false);
        var quit = Add<QuitBtn>(Obj("Frame", root), "Quit");
        quit.QuitPopup = popup;
        root.SetActive(true);
        Frames(1);
        // With no key pressed, a frame leaves the popup hidden.
        Assert.False(popup.activeSelf);

        // Holding Escape for one frame is expected to open the popup.
        Input.SetKey(KeyCode.Escape, true);
        Frames(1);
        Assert.True(popup.activeSelf);

        quit.QuitAppOn();
        Assert.True(Application.quitRequested);
        // Closing the popup hides the quit button's parent frame.
        quit.QuitPopipOff();
        Assert.False(quit.transform.parent.gameObject.activeSelf);
    }

    /// <summary>
    /// Creates an L_SideMenu with a "Background" sprite, which defaults to "x_off", for SpriteOf to
    /// read.
    /// </summary>
    static L_SideMenu Button(GameObject parent, string name, string sprite = "x_off")
    {
        var b = Add<L_SideMenu>(parent, name);
        Sprite(b.gameObject, "Background", sprite);
        return b;
    }

    [Fact]
    public void LeftMenuToggles()
    {
        var root = Root("UI");
        var lockButton = Button(root, "Lock");
        var ruller = Obj("Ruller", root);
        ruller.SetActive(false);
        lockButton.Ruller = ruller;
        var marker = Obj("Marker", root);
        var pause = Button(root, "Pause");
        var down = Button(root, "Down");
        var see = Button(root, "Transparency");
        // Five, two and one materials make eight slots, all starting at the default colour with
        // alpha 0.
        var head = Paint(see.Head_L = Obj("Head_L", root), new Color[5]);
        var torso = Paint(see.Torso_L = Obj("Torso_L", root), new Color[2]);
        var legArm = Paint(see.LegArm_L = Obj("LegArm_L", root), new Color[1]);
        root.SetActive(true);

        lockButton.TouchLimit();
        // TouchLimit toggles the static _LockSpeed: the first call gives 0 with "unlock_1", the
        // second gives 1 with "lock_1".
        Assert.Equal((0f, "unlock_1"), (TouchControl._LockSpeed, SpriteOf(lockButton)));
        lockButton.TouchLimit();
        Assert.Equal((1f, "lock_1"), (TouchControl._LockSpeed, SpriteOf(lockButton)));

        lockButton.RullerSet();
        Assert.True(ruller.activeSelf);
        lockButton.RullerSet();
        Assert.False(ruller.activeSelf);

        // The marker tweens toward x 100 over one second. Pausing mid-tween must freeze its x
        // across five frames, and resuming must move it on.
        iTween.MoveTo(marker, iTween.Hash("position", new Vector3(100, 0, 0), "time", 1));
        Frames(5);
        pause.PasueFlow();
        float x = marker.transform.position.x;
        Frames(5);
        Assert.Equal(("pause_on", x), (SpriteOf(pause), marker.transform.position.x));
        pause.PasueFlow();
        Frames(5);
        Assert.Equal("pause_off", SpriteOf(pause));
        Assert.True(marker.transform.position.x > x);
        // After the resume, two PasueFlowText calls are expected to leave the flow paused with
        // "pause_on".
        pause.PasueFlowText();
        pause.PasueFlowText();
        x = marker.transform.position.x;
        Frames(5);
        Assert.Equal(("pause_on", x), (SpriteOf(pause), marker.transform.position.x));

        down.DownBtnImgChange();
        Assert.Equal("down_on", SpriteOf(down));
        down.DownBtnImgChange();
        Assert.Equal("down_off", SpriteOf(down));

        see.transparency();
        // The first call switches all eight slots to Transparent/Diffuse.
        Assert.All(head.Concat(torso).Concat(legArm), m => Assert.Equal("Transparent/Diffuse", m.shader.name));
        see.transparency();
        // The second call restores shaders slot by slot: head slots 1 and 2 get Diffuse, and every
        // other slot gets Custom/2SideBumpMap.
        Assert.Equal(new[] { "Custom/2SideBumpMap", "Diffuse", "Diffuse", "Custom/2SideBumpMap", "Custom/2SideBumpMap", "Custom/2SideBumpMap", "Custom/2SideBumpMap", "Custom/2SideBumpMap" },
            head.Concat(torso).Concat(legArm).Select(m => m.shader.name));
        // The head's fifth slot is expected to hold black with alpha 90/255.
        Assert.Equal(new Color(0, 0, 0, 90 / 255f), head[4].color);
    }

    [Fact]
    public void TextLevelAndLanguage()
    {
        (L_SideMenu.LanguageSet, L_SideMenu.ContentLanguage, L_SideMenu.TextLevel, TextFlow.CurrentTextObj) = ("kor", "kor", "expert", null);
        var root = Root("UI");
        var eng = Button(root, "Eng", "eng_off");
        var kor = Sprite(root, "Kor", "kor_on");
        var chn = Button(root, "Chn", "chn_off");
        var tags = new[] { Obj("Tag1", root), Obj("Tag2", root), Obj("Tag3", root) };
        var subTab = Obj("SubTab", root);
        var tab = Obj("Lu", Obj("Grid", subTab));
        Sprite(tab, "off", "sub_lu_off_kor");
        Sprite(tab, "on", "sub_lu_on_kor");
        var side = Sprite(root, "Side", "r_side_title_kor", "R_side_img");
        var multiImage = Sprite(root, "MultiImg", "m_x_btn_on_kor", "MultiBtnImg");
        var subtitle = Sprite(root, "Subtitle", "sub_title_lu_kor", "Subtitle");
        var text = Obj("Text", root, "TextContent");
        var levels = new[] { "expert_kor", "expert_eng", "normal_eng" }.Select(n => Obj(n, text)).ToArray();
        var size = Obj("Size", root);
        size.transform.localPosition = new Vector3(70, 0, 0);
        var multiWindow = Obj("MultiWindow", root);
        foreach (var b in new[] { eng, chn })
        {
            (b.NameTag1, b.NameTag2, b.NameTag3, b.R_SubTabs, b.PauseBtn, b.SizeBtn, b.MultiTapWidow) =
                (tags[0], tags[1], tags[2], new[] { subTab }, Obj("Pause", root), size, multiWindow);
            (b.AnotherLangBtn1, b.AnotherLangBtn2) = (kor.gameObject, (b == eng ? chn : eng).transform.FindChild("Background").gameObject);
        }
        root.SetActive(true);

        eng.SelectLanguage = "eng";
        // Choosing English sets both language statics to "eng" and swaps the "_kor" suffix for
        // "_eng" on the tab sprites and the tagged sprites. The chosen button turns on and the
        // other language buttons turn off.
        eng.NameTagSet();
        Assert.Equal(("eng", "eng"), (L_SideMenu.LanguageSet, L_SideMenu.ContentLanguage));
        Assert.Equal(new[] { "eng_on", "kor_off", "chn_off", "sub_lu_off_eng", "sub_lu_on_eng", "r_side_title_eng", "m_x_btn_on_eng", "sub_title_lu_eng" },
            new[] { SpriteOf(eng), kor.spriteName, SpriteOf(chn), SpriteOf(tab.transform, "off"), SpriteOf(tab.transform, "on"), side.spriteName, multiImage.spriteName, subtitle.spriteName });
        Assert.Equal(new[] { true, false, false }, tags.Select(t => t.activeSelf));
        // At level "expert" with content "eng", only the "expert_eng" text is shown and only the
        // first name tag is active.
        Assert.Equal(new[] { false, true, false }, levels.Select(l => l.activeSelf));
        // The pause button is moved to the size button's x of 70, and the size button is hidden.
        Assert.Equal((70f, false), (eng.PauseBtn.transform.localPosition.x, size.activeSelf));

        chn.SelectLanguage = "chn";
        chn.NameTagSet();
        // Choosing Chinese changes LanguageSet but keeps ContentLanguage at "eng".
        Assert.Equal(("chn", "eng"), (L_SideMenu.LanguageSet, L_SideMenu.ContentLanguage));

        chn.LevelChange();
        // Starting from "expert", the first LevelChange is expected to stay at expert with
        // "text_expert", and the second to switch to normal with "text_ordinary".
        Assert.Equal(("expert", "text_expert"), (L_SideMenu.TextLevel, SpriteOf(chn)));
        chn.LevelChange();
        Assert.Equal(("normal", "text_ordinary"), (L_SideMenu.TextLevel, SpriteOf(chn)));
        // Normal level with content still in English shows only "normal_eng".
        Assert.Equal(new[] { false, false, true }, levels.Select(l => l.activeSelf));

        text.SetActive(false);
        size.SetActive(true);
        // TextSet while the text root is hidden must leave the size button shown.
        chn.TextSet();
        Assert.True(size.activeSelf);

        var camera = Add<UIDraggableCamera>(root, "TextCamera");
        var line = Obj("Line03", Obj("Content", root));
        var lines = Enumerable.Range(1, 3).Select(i => TextLine(line, "Lu_expert_text_" + i, 100 + i, camera)).ToArray();
        lines[0].TextPart2 = TextLine(line, "Lu_expert_part2", 50, camera).gameObject;
        TextFlow.CurrentTextObj = lines[2].gameObject;
        // The current text object is the third line of "Line03". Every line, and the first line's
        // part 2, is expected to get a red label as wide as its black label, and ConLineNum
        // becomes 3.
        chn.PassedTextSet();
        Assert.All(lines.Append(lines[0].TextPart2.GetComponent<TextFlow>()), t =>
            Assert.Equal(t.transform.FindChild("Black").GetComponent<UILabel>().width, t.transform.FindChild("Red").GetComponent<UILabel>().width));
        Assert.Equal(3, TextFlow.ConLineNum);

        var title = Root("Title");
        Sprite(title, "Subtitle", "title_lu_x_kor").gameObject.AddComponent<SubTitie>();
        title.SetActive(true);
        // On activation SubTitie replaces the "_kor" suffix with the current language, "chn" after
        // the calls above.
        Assert.Equal("title_lu_x_chn", SpriteOf(title.transform, "Subtitle"));
    }

    [Fact]
    public void RightMenuTabs()
    {
        (L_SideMenu.LanguageSet, R_SideMenuTab.PreviousMenuTab) = ("kor", null);
        var root = Root("UI");
        var meridian = Obj("Lu", root, "Meridian");
        var effect = Obj("Effect", root, "InnerEffect");
        var glow = Obj("Glow", effect);
        var panels = new[] { Obj("Text", root, "TextContent"), Obj("Origin", root, "OriginTextPanel") };
        var frames = new[] { Obj("Frames", root), Obj("ContentFrame", root), Obj("OriginFrame", root), Obj("DrawLine", root) };
        // Creates a tab with on and off sprite prefixes, a linked panel of its own and the shared
        // draw-line frame.
        R_SideMenuTab Tab(string name, string on, string off)
        {
            var t = Add<R_SideMenuTab>(root, name);
            Sprite(t.gameObject, "Background", "x");
            (t.SpriteImageName, t.SpriteOffImageName, t.LinkedMenuTab, t.DrawLineObj) = (on, off, Obj(name + " panel", root), frames[3]);
            return t;
        }
        var tab = Tab("01_Tab", "tab1_on_", "tab1_off_");
        var multi = Tab("04_multi_Tab", "multi_on", "multi_off_");
        (tab.MenuTabs, multi.MenuTabs, tab.ContentPopupFrames, tab.ContentFrame, tab.OriginFrame) = (new[] { multi.gameObject }, new[] { tab.gameObject }, frames[0], frames[1], frames[2]);
        var grid = Obj("Grid", root);
        var subs = Enumerable.Range(0, 2).Select(i => Add<R_SideMenuTab>(grid, "Sub" + i)).ToArray();
        foreach (var s in subs)
        {
            Sprite(s.gameObject, "Background", "KyurngRack_on_full");
            Obj("on", s.gameObject);
            Obj("off", s.gameObject);
            s.SubMenu = true;
        }
        // The four body meshes carry 13, 12, 22 and 16 material slots, wired as the head and torso
        // of the second submenu tab.
        var sizes = new[] { 13, 12, 22, 16 };
        var meshes = sizes.Select(n => Obj("Body", root)).ToArray();
        var body = meshes.Select((m, i) => Paint(m, Enumerable.Repeat(Color.white, sizes[i]).ToArray())).ToArray();
        foreach (var m in meshes) m.AddComponent<BodyColorSet>();
        (subs[1].HEAD_L, subs[1].HEAD_R, subs[1].TORSO_L, subs[1].TORSO_R) = (meshes[0], meshes[1], meshes[2], meshes[3]);
        root.SetActive(true);
        Frames(1);

        meridian.SetActive(false);
        tab.MainTapMenu();
        // The prefix plus LanguageSet gives "tab1_on_kor", and the sibling gets its off prefix
        // with the suffix.
        Assert.Equal(("tab1_on_kor", "multi_off_kor"), (SpriteOf(tab), SpriteOf(multi)));
        // Opening the tab hides both text panels and all four frames and shows its own panel and
        // the meridian.
        Assert.Equal(new[] { false, false, true, true, false, false, false, false },
            panels.Append(tab.LinkedMenuTab).Append(meridian).Concat(frames).Select(o => o.activeSelf));
        multi.MainTapMenu();
        // The multi tab's on sprite is expected without a language suffix.
        Assert.Equal(("multi_on", "tab1_off_kor"), (SpriteOf(multi), SpriteOf(tab)));
        Assert.Equal((false, true), (tab.LinkedMenuTab.activeSelf, multi.LinkedMenuTab.activeSelf));

        subs[1].SubBtnMenu();
        // Selecting a submenu tab turns its siblings' sprites to "_off_" and shows its own "on"
        // child, while the sibling shows "off".
        Assert.Equal(("KyurngRack_off_full", "KyurngRack_on_full"), (SpriteOf(subs[0]), SpriteOf(subs[1])));
        Assert.Equal(new[] { false, true, true, false }, new[] { subs[0], subs[1] }.SelectMany(s => new[] { "on", "off" }.Select(c => s.transform.FindChild(c).gameObject.activeSelf)));
        // Head slot 1 is expected at grey 191, torso slot 15 at 90 with alpha 90, and torso slot 0
        // stays white.
        Assert.Equal(new Color32(191, 191, 191, 255), body[0][1].color);
        Assert.Equal(new Color32(90, 90, 90, 90), body[3][15].color);
        Assert.Equal(Color.white, body[3][0].color);

        subs[1].BodyColorOn();
        Assert.All(body.SelectMany(m => m), m => Assert.Equal(Color.white, m.color));
        Assert.False(glow.activeSelf);
        subs[1].MultiTabMenu();
        Assert.False(meridian.activeSelf);
        // A tab added later gets one frame to start before InnerEffMenu is checked.
        Add<R_SideMenuTab>(root, "Late");
        Frames(1);
        subs[1].InnerEffMenu();
        Assert.True(meridian.activeSelf);
        subs[1].gameObject.SetActive(false);
        // Disabling a submenu tab resets its sprite and its on/off children.
        Assert.Equal("KyurngRack_off_full", SpriteOf(subs[1]));
        Assert.True(subs[1].transform.FindChild("off").gameObject.activeSelf);
    }

    [Fact]
    public void ChannelMultiSelect()
    {
        L_SideMenu.LanguageSet = "kor";
        var root = Root("UI");
        // Creates a MultiTabMenu tagged "MultiBtn" with a "Background" and a "name" sprite and its
        // own meridian object, active or not.
        MultiTabMenu Channel(GameObject parent, string name, bool shown)
        {
            var b = Add<MultiTabMenu>(parent, name, "MultiBtn");
            Sprite(b.gameObject, "Background", "M_back_off");
            Sprite(b.gameObject, "name", "M_" + name + "_btn_off_kor");
            b.ActiveMeridians = Obj(name + " channel", root);
            b.ActiveMeridians.SetActive(shown);
            return b;
        }
        var hand = Obj("Hand", root);
        var lu = Channel(hand, "lu", true);
        var li = Channel(hand, "li", false);
        var title = Channel(hand, "hand", false);
        // The title button has no meridians of its own. It groups lu and li through
        // SelectMeridians.
        title.ActiveMeridians = null;
        var all = Add<MultiTabMenu>(root, "All");
        Sprite(all.gameObject, "Background", "selectback_off");
        Sprite(all.gameObject, "name", "selectall_off");
        foreach (var b in new[] { lu, li, title, all })
            (b.TitleBtn, b.MeridianGroups, b.SelectAllBtn) = (title.gameObject, new[] { title.gameObject }, all.gameObject);
        (title.TitleBtnCheck, title.SelectedCheck, title.SelectMeridians) = (true, true, new[] { lu.gameObject, li.gameObject });
        root.SetActive(true);

        // On start lu, whose meridians are shown, is expected selected with on sprites. The title
        // ends unselected, although it was preset to true.
        Assert.Equal(("M_lu_btn_on", "M_lu_btn_on_kor", true), (SpriteOf(lu), SpriteOf(lu, "name"), lu.SelectedCheck));
        Assert.Equal(("M_hand_btn_off", false), (SpriteOf(title), title.SelectedCheck));

        li.ActiveImageChange();
        Assert.Equal(("M_li_btn_on", "M_li_btn_on_kor", true), (SpriteOf(li), SpriteOf(li, "name"), li.ActiveMeridians.activeSelf));
        li.FindActiveMeridian();
        // With lu and li both on, FindActiveMeridian is expected to turn on the title and the
        // select-all button. With li off again they turn off.
        Assert.Equal(("M_hand_btn_on_kor", true, "selectall_on"), (SpriteOf(title, "name"), title.SelectedCheck, SpriteOf(all, "name")));
        li.ActiveImageChange();
        Assert.Equal(("M_back_off", "M_li_btn_off_kor", false), (SpriteOf(li), SpriteOf(li, "name"), li.ActiveMeridians.activeSelf));
        li.FindActiveMeridian();
        Assert.Equal(("M_hand_btn_off_kor", false, "selectall_off"), (SpriteOf(title, "name"), title.SelectedCheck, SpriteOf(all, "name")));

        // The title's SelectMeridiansBtn turns its channels on, and a second call turns them off.
        title.SelectMeridiansBtn();
        Assert.Equal((true, true, "M_li_btn_on_kor", "selectall_on"), (li.SelectedCheck, li.ActiveMeridians.activeSelf, SpriteOf(li, "name"), SpriteOf(all, "name")));
        title.SelectMeridiansBtn();
        Assert.Equal((false, false, "M_lu_btn_off_kor"), (lu.SelectedCheck, lu.ActiveMeridians.activeSelf, SpriteOf(lu, "name")));

        all.SelectAll();
        // SelectAll is expected to select every channel and show every meridian object that
        // exists. The title has none.
        Assert.All(new[] { lu, li, title }, b => Assert.True(b.SelectedCheck && (b.ActiveMeridians == null || b.ActiveMeridians.activeSelf)));
        Assert.Equal("selectall_on", SpriteOf(all, "name"));
        all.ClearAll();
        Assert.All(new[] { lu, li }, b => Assert.Equal(("M_back_off", false, false), (SpriteOf(b), b.SelectedCheck, b.ActiveMeridians.activeSelf)));
        Assert.Equal(("selectall_off", false), (SpriteOf(all, "name"), all.SelectedCheck));

        (all.ArrowUp, all.Subtitle) = (Obj("ArrowUp", root), Obj("Subtitle", root));
        all.TabUp();
        // TabUp hides the arrow and the subtitle, and TabDown shows them again.
        Assert.False(all.ArrowUp.activeSelf || all.Subtitle.activeSelf);
        all.TabDown();
        Assert.True(all.ArrowUp.activeSelf && all.Subtitle.activeSelf);
    }
}
