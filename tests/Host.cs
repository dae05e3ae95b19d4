using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty stand-in scene and builds its objects as a scene load would.</summary>
public abstract class Host
{
    protected Host() => Engine.Reset();

    /// <summary>An object under parent (active unless the parent is not), with a tag if given.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        if (parent) o.transform.parent = parent.transform;
        return o;
    }

    /// <summary>An inactive root: fields are set on its components, then SetActive(true) wakes them.</summary>
    protected static GameObject Root(string name, string tag = "Untagged")
    {
        var o = Obj(name, null, tag);
        o.SetActive(false);
        return o;
    }

    protected static T Add<T>(GameObject parent, string name, string tag = "Untagged") where T : Component, new() =>
        Obj(name, parent, tag).AddComponent<T>();

    /// <summary>Gives the object a renderer with the given material colours.</summary>
    protected static Material[] Paint(GameObject o, params Color[] colors)
    {
        var r = o.renderer ?? o.AddComponent<Renderer>();
        r.materials = colors.Select(c => new Material(null) { color = c }).ToArray();
        return r.materials;
    }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step();
    }

    protected static UISprite Sprite(GameObject parent, string name, string spriteName, string tag = "Untagged")
    {
        var s = Add<UISprite>(parent, name, tag);
        s.spriteName = spriteName;
        return s;
    }

    protected static string SpriteOf(Component c, string child = "Background") =>
        c.transform.FindChild(child).GetComponent<UISprite>().spriteName;

    /// <summary>A text line as the popup holds it: TextFlow with Black and Red labels, dragging the given camera.</summary>
    protected static TextFlow TextLine(GameObject parent, string name, int blackWidth, UIDraggableCamera camera)
    {
        var o = Obj(name, parent);
        Add<UILabel>(o, "Black").width = blackWidth;
        Add<UILabel>(o, "Red", "Red_Text");
        o.AddComponent<UIDragCamera>().draggableCamera = camera;
        return o.AddComponent<TextFlow>();
    }
}
