// Stand-in for NGUI (a UI library for Unity): the widgets, slider, panel, draggable camera, tween
// fields and bounds math that the scripts call. Written from the scripts' calls; not NGUI.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width, height;
    public Color color;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}

public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class UIDraggableCamera : MonoBehaviour
{
    public Transform rootForBounds;

    /// <summary>Moves the camera against delta, then back so that its view stays on the widgets under rootForBounds.</summary>
    public void Drag(Vector2 delta)
    {
        transform.localPosition = transform.localPosition - (Vector3)delta;
        if (!rootForBounds) return;
        Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
        Camera cam = GetComponent<Camera>();
        Vector3 min = cam.ScreenToWorldPoint(new Vector3(cam.rect.xMin * Screen.width, cam.rect.yMin * Screen.height, 0));
        Vector3 max = cam.ScreenToWorldPoint(new Vector3(cam.rect.xMax * Screen.width, cam.rect.yMax * Screen.height, 0));
        transform.position = transform.position - (Vector3)NGUIMath.ConstrainRect(b.min, b.max, min, max);
    }
}

public static class NGUIMath
{
    /// <summary>The box around the active widgets under trans, each width x height centred on its position.</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        var widgets = trans.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
        float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
        foreach (var w in widgets)
        {
            Vector3 p = w.transform.position;
            x0 = Math.Min(x0, p.x - w.width / 2f);
            x1 = Math.Max(x1, p.x + w.width / 2f);
            y0 = Math.Min(y0, p.y - w.height / 2f);
            y1 = Math.Max(y1, p.y + w.height / 2f);
        }
        return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, 0), new Vector3(x1 - x0, y1 - y0, 0));
    }

    /// <summary>The offset that brings the rect inside the area, or, where the rect is the larger, over the whole area.</summary>
    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea) =>
        new Vector2(Axis(minRect.x, maxRect.x, minArea.x, maxArea.x), Axis(minRect.y, maxRect.y, minArea.y, maxArea.y));

    static float Axis(float min, float max, float areaMin, float areaMax)
    {
        bool larger = max - min > areaMax - areaMin;
        if (larger ? min > areaMin : min < areaMin) return areaMin - min;
        if (larger ? max < areaMax : max > areaMax) return areaMax - max;
        return 0;
    }
}
