using System.Linq;
using UnityEngine;
using Vectrosity;
using Xunit;

public class DrawingTests : Host
{
    static void Pointer(float x, float y, bool held)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(0, held);
        Frames(1);
    }

    [Fact]
    public void FreehandDrawingWithUndoAndRedo()
    {
        var root = Root("UI");
        Add<Camera>(root, "Main", "MainCamera");
        for (int i = 1; i <= 2; i++) Add<Camera>(root, "UICamera" + i).transform.localPosition = new Vector3(0, 0, -10);
        var info = Add<UISprite>(root, "ColorInfo");
        var pen = Obj("PenBtn", root);
        var penSprite = Add<UISprite>(pen, "Background");
        var draw = Add<DrawLine>(root, "Draw");
        (draw.maxPoints, draw.ColorInfo, draw.PenBtn) = (20, info.gameObject, pen);
        var menu = Add<Collider>(root, "Menu");
        (menu.gameObject.layer, menu.transform.localPosition, menu.size) = (8, new Vector3(-212, -84, 0), new Vector3(100, 100, 10));
        root.SetActive(true);
        Frames(1);

        Pointer(100, 100, true);
        Pointer(140, 100, true);
        // The first drag happens before any colour is chosen and is expected to add no points.
        Assert.Equal(0, draw.lineIndex);

        draw.LineColorSetRed();
        Assert.Equal(Color.red, info.color);
        // With maxPoints 20, choosing red is expected to colour the segments across the line, for
        // example segments 1 and 18.
        Assert.Equal((Color.red, Color.red), (DrawLine.line.GetColor(1), DrawLine.line.GetColor(18)));
        Pointer(100, 100, true);
        Pointer(120, 100, true);
        Pointer(122, 102, true);
        Pointer(140, 100, true);
        Pointer(140, 100, false);
        // Four points and a release make one stroke: lineIndex 3, segments 1 and 2 drawn, segments
        // 0 and 3 not.
        Assert.Equal((3, 1), (draw.lineIndex, draw.DrewLineIndex));
        Assert.Equal(new[] { false, true, true, false }, DrawLine.line.drawn.Take(4));
        Assert.Equal(new Vector2(140, 100), DrawLine.line.points[3]);

        Pointer(300, 300, true);
        Pointer(300, 320, true);
        Pointer(300, 320, false);
        Pointer(140, 100, true);
        Pointer(140, 100, false);
        // Neither the vertical drag nor the press and release on one spot changes the counts.
        Assert.Equal((3, 1), (draw.lineIndex, draw.DrewLineIndex));

        draw.LineColorSetBlue();
        Pointer(200, 200, true);
        Pointer(220, 200, true);
        Pointer(220, 200, false);
        Assert.Equal((5, 2), (draw.lineIndex, draw.DrewLineIndex));
        Assert.True(DrawLine.line.drawn[4]);

        draw.UndoDrawLine();
        // Undo clears segments 3 and 4, the blue stroke, and leaves the red ones. Redo paints them
        // blue again and restores the stroke count.
        Assert.Equal(new[] { Color.red, Color.red, Color.clear, Color.clear }, Enumerable.Range(1, 4).Select(DrawLine.line.GetColor));
        draw.RedoDrawLine();
        Assert.Equal(new[] { Color.red, Color.blue, Color.blue }, Enumerable.Range(2, 3).Select(DrawLine.line.GetColor));
        Assert.Equal(2, draw.DrewLineIndex);

        var old = DrawLine.line;
        draw.ResetLine();
        Assert.NotSame(old, DrawLine.line);
        Assert.Equal((0, 0, 0), (draw.lineIndex, draw.DrewLineIndex, draw.HistoryIndex));

        // Clearing the camera and changing the screen width makes the next frame assign the main
        // camera again.
        VectorLine.camera = null;
        Screen.width = 800;
        Frames(1);
        Assert.Same(Camera.main, VectorLine.camera);

        // Twenty points are sent, x 400 to 590, with maxPoints 20. Afterwards lineIndex is
        // expected back at 0 and the colour stays blue.
        for (int x = 400; x < 600; x += 10) Pointer(x, 500, true);
        Pointer(590, 500, false);
        Assert.Equal((0, Color.blue), (draw.lineIndex, DrawLine.line.GetColor(1)));

        root.SetActive(false);
        Assert.Equal("button_pen", penSprite.spriteName);
    }
}
