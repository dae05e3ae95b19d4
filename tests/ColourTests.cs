using UnityEngine;
using Xunit;

public class ColourTests : Host
{
    [Fact]
    public void ModelColoursAtStart()
    {
        var root = Root("Model");
        var body = Obj("Body", root, "Body");
        Paint(body, Color.red, Color.blue);
        var set = body.AddComponent<BodyColorSet>();
        var multi = body.AddComponent<MultiPartsColorSet>();
        multi.RedValue = 255;
        var part = Obj("Part", root);
        var mats = Paint(part, Color.white, Color.white);
        var partSet = part.AddComponent<MultiPartsColorSet>();
        partSet.RedValue = 51; partSet.GreenValue = 102; partSet.BlueValue = 153; partSet.AlphaValue = 255;
        root.SetActive(true);
        Frames(1);

        Assert.Equal(new[] { Color.red, Color.blue }, set.BodyColor);
        Assert.Equal(Color.blue, body.renderer.materials[1].color);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), mats[1].color);
    }
}
