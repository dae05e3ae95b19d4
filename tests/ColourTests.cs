/*
 * Tests the colour components: model colours captured and applied at start, the part colour
 * editor, the line colour editor and the rim twinkle. Each test builds an inactive root, sets
 * component fields, activates the root so the components wake, steps frames and then checks
 * material colours, slider values and label texts. The part and line editors keep their selection
 * in static fields, which the tests clear first. The tests then drive the editors by setting a
 * slider value and calling that slider's handler directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ColourTests : Host
{
    [Fact]
    public void ModelColoursAtStart()
    {
        var root = Root("Model");
        var body = Obj("Body", root, "Body");
        // The body's two materials start red and blue, and BodyColorSet is expected to record them
        // in that order.
        Paint(body, Color.red, Color.blue);
        var set = body.AddComponent<BodyColorSet>();
        var multi = body.AddComponent<MultiPartsColorSet>();
        // Only RedValue is set on the body's MultiPartsColorSet, yet the assertions below still
        // expect the body's second material to stay blue.
        multi.RedValue = 255;
        var part = Obj("Part", root);
        var mats = Paint(part, Color.white, Color.white);
        var partSet = part.AddComponent<MultiPartsColorSet>();
        // As fractions of 255 these are 0.2, 0.4, 0.6 and 1, which is the colour expected on the
        // part's second material after start.
        partSet.RedValue = 51; partSet.GreenValue = 102; partSet.BlueValue = 153; partSet.AlphaValue = 255;
        root.SetActive(true);
        // One frame lets the components' start-up code run before anything is checked.
        Frames(1);

        Assert.Equal(new[] { Color.red, Color.blue }, set.BodyColor);
        Assert.Equal(Color.blue, body.renderer.materials[1].color);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), mats[1].color);
    }

    /// <summary>
    /// Creates an object carrying component T, puts a UISlider beside it and adds a child "Label"
    /// UILabel, which LabelOf reads back.
    /// </summary>
    static T Slider<T>(GameObject parent, string name) where T : Component, new()
    {
        var s = Add<T>(parent, name);
        s.gameObject.AddComponent<UISlider>();
        Add<UILabel>(s.gameObject, "Label");
        return s;
    }

    /// <summary>
    /// Maps 0, 1 and 2 to r, g and b. Every other index, including 3, returns alpha.
    /// </summary>
    static float Channel(Color c, int i) => i == 0 ? c.r : i == 1 ? c.g : i == 2 ? c.b : c.a;

    static string LabelOf(Component c) => c.transform.FindChild("Label").GetComponent<UILabel>().text;

    [Fact]
    public void PartColourEditor()
    {
        // The selection is static, so it is cleared first. The first red handler call below then
        // has no selected part and leaves every colour unchanged.
        AlphaControl.R_CurObjs = null;
        var root = Root("UI");
        var name = Add<UILabel>(root, "Name", "NameLabel");
        // Five AlphaControl sliders in channel order: indices 0–3 are red, green, blue and alpha,
        // and index 4 is the extra alpha slider.
        var sliders = new[] { "Red", "Green", "Blue", "Alpha", "Extra" }.Select(n => Slider<AlphaControl>(root, n)).ToArray();
        var start = new Color(0.1f, 0.2f, 0.3f, 0.5f);
        var button = Add<AlphaControl>(root, "Button");
        Add<UILabel>(button.gameObject, "Label").text = "Heart";
        // R_MaterialNo {1,2} and L_MaterialNo {0,2} pick exactly the slots painted with start. The
        // black slots, right 0 and left 1, are outside the selection, and right 0 is checked to
        // stay black.
        var right = Paint(button.R_Objs = Obj("R", root), Color.black, start, start);
        var left = Paint(button.L_Objs = Obj("L", root), start, Color.black, start);
        button.R_MaterialNo = new[] { 1, 2 };
        button.L_MaterialNo = new[] { 0, 2 };
        (button.RedColorSlider, button.GreenColorSlider, button.BlueColorSlider, button.AlphaColorSlider) =
            (sliders[0].gameObject, sliders[1].gameObject, sliders[2].gameObject, sliders[3].gameObject);
        root.SetActive(true);
        Frames(1);

        sliders[0].GetComponent<UISlider>().value = 0.9f;
        sliders[0].RedColorSliderControl();
        Assert.Equal(start, right[1].color);

        // Selecting the button copies its label text into the name label and loads start into the
        // four sliders. Alpha 0.5 × 255 = 127.5 is shown truncated as "127".
        button.SetColorSlider();
        Assert.Equal("Heart", name.text);
        for (int i = 0; i < 4; i++) Assert.Equal(Channel(start, i), sliders[i].GetComponent<UISlider>().value);
        Assert.Equal("127", LabelOf(sliders[3]));

        Action[] handlers = { sliders[0].RedColorSliderControl, sliders[1].GreenColorSliderControl, sliders[2].BlueColorSliderControl,
            sliders[3].AlphaColorSliderControl, sliders[4].ExtraAlphaColorSliderControl };
        for (int i = 0; i < handlers.Length; i++)
        {
            // The values are 0.6, 0.65, 0.7, 0.75 and 0.8. The extra slider, at index 4, checks
            // alpha again through Math.Min, so its 0.8 replaces the 0.75. The label is the integer
            // part of value × 255, for example 0.6 → 153 and 0.65 → 165.
            sliders[i].GetComponent<UISlider>().value = 0.6f + i * 0.05f;
            handlers[i]();
            var expected = right[1].color;
            Assert.Equal(0.6f + i * 0.05f, Channel(expected, Math.Min(i, 3)));
            // After every handler all four selected slots hold the same colour.
            Assert.Equal(new[] { expected, expected, expected }, new[] { right[2].color, left[0].color, left[2].color });
            Assert.Equal(((int)((0.6f + i * 0.05f) * 255)).ToString(), LabelOf(sliders[i]));
        }
        Assert.Equal(Color.black, right[0].color);
        // FloatNear absorbs rounding in the sums, such as 0.6 + 3 × 0.05.
        Assert.Equal(new[] { 0.6f, 0.65f, 0.7f, 0.8f }, new[] { right[1].color.r, right[1].color.g, right[1].color.b, right[1].color.a }, new FloatNear());

        var extra = Add<AlphaControl>(root, "Skin");
        Add<UILabel>(extra.gameObject, "Label").text = "Skin";
        extra.R_Objs = Obj("Skin mesh", root);
        Paint(extra.R_Objs, new Color(1, 1, 1, 0.25f));
        // Both sides use slot 0 of a single-material renderer. The right slot starts at alpha
        // 0.25.
        extra.R_MaterialNo = extra.L_MaterialNo = new[] { 0 };
        var skinLeft = Paint(extra.L_Objs = Obj("Skin left", root), Color.white)[0];
        (extra.RedColorSlider, extra.AlphaColorSlider) = (sliders[0].gameObject, sliders[3].gameObject);
        Frames(1);
        // The extra selection is expected to show "Skin" in the name label and 0.25 × 255 = 63.75,
        // truncated to "63", on the alpha slider label.
        extra.SetExtraColorSlider();
        Assert.Equal(("Skin", "63"), (name.text, LabelOf(sliders[3])));
        sliders[4].GetComponent<UISlider>().value = 0.4f;
        sliders[4].ExtraAlphaColorSliderControl();
        // The extra alpha slider sets alpha 0.4 on slot 0 of both the right and the left object.
        Assert.Equal((0.4f, 0.4f), (extra.R_Objs.renderer.materials[0].color.a, skinLeft.color.a));
    }

    [Fact]
    public void LineColourEditor()
    {
        // The static line selection is cleared so that the red handler below has nothing to
        // recolour.
        LineColorControl.CurrentLineParts = null;
        var root = Root("UI");
        var name = Add<UILabel>(root, "Name");
        var names = new[] { "Red", "Green", "Blue", "08_SpecRed_r", "09_SpecGreen_g", "10_SpecBlue_b", "11_Shininess" };
        var sliders = names.Select(n => Slider<LineColorControl>(root, n)).ToArray();
        // Each line part gets two children, "a" with a colour and "b" in black, so mats holds a
        // and b of the first part followed by a and b of the second.
        var parts = new[] { Obj("Lung line", root), Obj("Lung line 2", root) };
        var mats = parts.SelectMany(p => new[] { Paint(Obj("a", p), new Color(0.2f, 0.4f, 0.6f))[0], Paint(Obj("b", p), Color.black)[0] }).ToArray();
        // Only the first material carries a spec colour and a shininess. The slider values checked
        // after SetColorSlider (0.2, 0.4, 0.6, 0.5, 0.6, 0.7, 0.3) match this material.
        mats[0].SetColor("_SpecColor", new Color(0.5f, 0.6f, 0.7f));
        mats[0].SetFloat("_Shininess", 0.3f);
        var group = Add<LineColorControl>(root, "Lung");
        group.LinePart = parts;
        (group.RedColorSlider, group.GreenColorSlider, group.BlueColorSlider, group.NameLabelObject) =
            (sliders[0].gameObject, sliders[1].gameObject, sliders[2].gameObject, name.gameObject);
        root.SetActive(true);

        sliders[0].GetComponent<UISlider>().value = 0.9f;
        sliders[0].RedColorSliderControl();
        Assert.Equal(Color.black, mats[1].color);

        group.SetColorSlider();
        Assert.Equal("Lung", name.text);
        Assert.Equal(new[] { 0.2f, 0.4f, 0.6f, 0.5f, 0.6f, 0.7f, 0.3f }, sliders.Select(s => s.GetComponent<UISlider>().value));
        // The spec green slider shows 0.6 × 255 = 153.
        Assert.Equal("153", LabelOf(sliders[4]));

        Action[] handlers = { sliders[0].RedColorSliderControl, sliders[1].GreenColorSliderControl, sliders[2].BlueColorSliderControl,
            sliders[3].SpecRedSliderControl, sliders[4].SpecGreenSliderControl, sliders[5].SpecBlueSliderControl, sliders[6].ShininessControl };
        for (int i = 0; i < handlers.Length; i++)
        {
            // Every slider, colour, spec and shininess alike, is set to 0.8 before its handler
            // runs.
            sliders[i].GetComponent<UISlider>().value = 0.8f;
            handlers[i]();
        }
        foreach (var m in mats)
        {
            // The three-argument Color has alpha 1, so every material, the black ones included,
            // must come out opaque grey at 0.8.
            Assert.Equal(new Color(0.8f, 0.8f, 0.8f), m.color);
            Assert.Equal(0.8f, m.GetFloat("_Shininess"));
        }
        // The spec colour written from the sliders is expected to carry alpha 0.
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f, 0), mats[3].GetColor("_SpecColor"));
    }

    [Fact]
    public void RimTwinkle()
    {
        var root = Root("Model");
        var part = Obj("Heart", root);
        var mat = Paint(part, Color.white)[0];
        var twinkle = part.AddComponent<Twinkle>();
        twinkle.TwinkleActive = true;
        root.SetActive(true);
        Frames(7);
        // The rim power follows PingPong(time × 6, 4). The second check pins it to 0.84, a value
        // still under 4 and so not reflected.
        Assert.Equal(Mathf.PingPong(Time.time * 6, 4), mat.GetFloat("_RimPower"));
        Assert.Equal(0.84f, mat.GetFloat("_RimPower"), 4);

        twinkle.TwinkleActive = false;
        // Once twinkling is off, a rim power set by hand must survive the following frames.
        mat.SetFloat("_RimPower", 9);
        Frames(3);
        Assert.Equal(9, mat.GetFloat("_RimPower"));
    }

    /// <summary>
    /// Compares floats to within 1e-5. GetHashCode returns a constant so that every value hashes
    /// alike and Equals alone decides equality.
    /// </summary>
    class FloatNear : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => Math.Abs(a - b) < 1e-5f;
        public int GetHashCode(float f) => 0;
    }
}
