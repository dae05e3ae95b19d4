/*
 * Tests the path-following components along trails built by Trail. Each test steps frames until a
 * waypoint or state is reached and then checks positions, trail visibility, layers, tags and
 * material values. Markers carry a disabled TrailRenderer, so the tests can see when a component
 * switches it on or off. The tests cover InnerEffect markers run by WaypointMove, part-by-part
 * playback under WaypoinyMoveLu, TweenPath section loops set by WaypointSetting, the looping
 * testTween and the turn-by-turn fade of InnerSetActive.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PathTests : Host
{
    /// <summary>A TrailLine whose children "0".."n-1" stand 10 apart along x, from x0.</summary>
    static Transform Trail(GameObject parent, string name, int n, float x0 = 0)
    {
        var line = Obj(name, parent);
        for (int i = 0; i < n; i++) Obj(i.ToString(), line).transform.localPosition = new Vector3(x0 + i * 10, 0, 0);
        return line.transform;
    }

    static T Marker<T>(GameObject parent, string name) where T : Component, new()
    {
        var o = Obj(name, parent);
        // The trail starts disabled so that switching it on can be observed.
        o.AddComponent<TrailRenderer>().enabled = false;
        return o.AddComponent<T>();
    }

    static void StepUntil(Func<bool> done, int frames = 1000)
    {
        // Stops at the first frame where done holds and asserts it, so a path that never gets
        // there fails after 1000 frames instead of hanging.
        for (int i = 0; i < frames && !done(); i++) Engine.Step();
        Assert.True(done());
    }

    [Fact]
    public void InnerEffectPath()
    {
        var root = Root("Scene");
        var manager = Add<WaypointMove>(root, "Manager");
        // The two markers sit under manager children named "0" and "1".
        var markers = new[] { "0", "1" }.Select(p => Marker<InnerEffect>(Obj(p, manager.gameObject), "Marker" + p)).ToArray();
        var heart = Obj("Heart", root);
        var rim = Paint(heart, Color.white)[0];
        var organ = Obj("Stomach", root);
        var organMat = Paint(organ, new Color(0.5f, 0.2f, 0.1f, 1))[0];
        organ.AddComponent<BodyColorSet>();
        // The single spot is reused by both markers. It sets the heart twinkling and makes the
        // organ's material alpha pulse.
        var spot = new WayPointSpot { WayPointSpotNo = 3, TextNo = "1", TwinkleParts = new[] { heart }, WaitTime = 0.1f, ShaderChangeCheck = true, OrgansCheck = true,
            TwOrgans = new TwinkleOrgans { OrgansParts = new[] { organ }, No = new[] { 0 } } };
        var camera = Add<UIDraggableCamera>(root, "TextCamera");
        var text = TextLine(Obj("Line01", Obj("Content", root)), "Lu_1", 1000, camera);
        // Marker 0 gets 13 points from x 0. Marker 1 gets 4 points from x 500 and is flagged as
        // the start part.
        for (int i = 0; i < 2; i++)
            (markers[i].TrailLine, markers[i].TweenManager, markers[i].speed, markers[i].WPspot, markers[i].ContentTextName, markers[i].OriginTextName, markers[i].StartPart) =
                (Trail(root, "Trail" + i, i == 0 ? 13 : 4, i * 500), manager.gameObject, 0.1f, new[] { spot }, "Lu_", "Origin_", i == 1);
        // A trigger collider with a rigidbody lets marker 0 meet the liver collider placed at x 15
        // on its trail.
        markers[0].gameObject.AddComponent<Collider>().isTrigger = true;
        markers[0].gameObject.AddComponent<Rigidbody>();
        markers[0].GetComponent<TrailRenderer>().material.color = Color.white;
        var liver = Add<Collider>(root, "Liver");
        Paint(liver.gameObject, Color.white);
        liver.transform.localPosition = new Vector3(15, 0, 0);
        var glow = Obj("Glow", Obj("Effect", root, "InnerEffect"));
        var light = Obj("Light", root, "8ex");
        root.SetActive(true);
        Frames(1);

        manager.WayPointMoveStart();
        // Starting is expected to put marker 1 on layer 2, hide the glow and set marker 0 on
        // waypoint 1.
        Assert.Equal((2, false, 1), (markers[1].gameObject.layer, glow.activeSelf, markers[0].currentWaypoint));
        StepUntil(() => markers[0].currentWaypoint == 6);
        // Waypoint 6 is expected at x 40, the trail's fifth point, with the trail switched on.
        Assert.Equal(new Vector3(40, 0, 0), markers[0].transform.position);
        Assert.True(markers[0].GetComponent<TrailRenderer>().enabled);
        // Part way along, the red text label is between 1 and 999 wide, against a black width of
        // 1000.
        Assert.InRange(text.transform.FindChild("Red").GetComponent<UILabel>().width, 1, 999);

        StepUntil(() => markers[1].currentWaypoint > 0);
        var trail = markers[0].GetComponent<TrailRenderer>();
        // When marker 1 starts, marker 0's trail is off and clear, its layer goes back to 0 and
        // the red label width is reset to 0.
        Assert.Equal((false, Color.clear, 0, 0), (trail.enabled, trail.material.color, markers[0].gameObject.layer, text.transform.FindChild("Red").GetComponent<UILabel>().width));
        Assert.Equal(new Vector3(100, 0, 0), markers[0].transform.position);
        // The heart is tagged "Point" with a white rim whose power follows PingPong(time × 12, 6).
        Assert.Equal(("Point", Color.white, Mathf.PingPong(Time.time * 12, 6)), (heart.tag, rim.GetColor("_RimColor"), rim.GetFloat("_RimPower")));
        // The organ keeps its RGB while its alpha pulses as PingPong(time × 0.3, 0.4) + 0.23.
        Assert.Equal(new Color(0.5f, 0.2f, 0.1f, Mathf.PingPong(Time.time * 0.3f, 0.4f) + 0.23f), organMat.color);
        // The liver the marker passed is tagged and rimmed white as well.
        Assert.Equal(("Point", Color.white), (liver.gameObject.tag, liver.renderer.material.GetColor("_RimColor")));

        StepUntil(() => manager.CurrentTweenPartNum == 0);
        // When the part count returns to 0, marker 0 restarts at waypoint 1 and marker 1 is
        // inactive.
        Assert.Equal((1, false), (markers[0].currentWaypoint, markers[1].gameObject.activeInHierarchy));
        StepUntil(() => markers[0].currentWaypoint == 3);
        // Waypoint 3 is at x 10, and the trail colour is white again.
        Assert.Equal((new Vector3(10, 0, 0), Color.white), (markers[0].transform.position, trail.material.color));

        glow.SetActive(true);
        manager.MultiEff();
        // MultiEff hides both the light and the glow. AllOff hides the glow again after it is
        // reshown.
        Assert.False(light.activeSelf || glow.activeSelf);
        glow.SetActive(true);
        manager.AllOff();
        Assert.False(glow.activeSelf);

        // A second manager with one marker and a 4-point trail from x 300 checks wrapping.
        var single = Root("Single");
        var one = Add<WaypointMove>(single, "One");
        var solo = Marker<InnerEffect>(Obj("0", one.gameObject), "Solo");
        (solo.TrailLine, solo.TweenManager, solo.speed, solo.WPspot) = (Trail(root, "Short", 4, 300), one.gameObject, 0.1f, new[] { new WayPointSpot { WayPointSpotNo = 9 } });
        single.SetActive(true);
        Frames(1);
        one.WayPointMoveStart();
        StepUntil(() => solo.currentWaypoint == 3);
        StepUntil(() => solo.currentWaypoint == 1);
        // Wrapping back to waypoint 1 switches the trail off and puts the marker on its first
        // point, x 300.
        Assert.Equal((false, new Vector3(300, 0, 0)), (solo.GetComponent<TrailRenderer>().enabled, solo.transform.position));
    }

    [Fact]
    public void PartByPartPlayback()
    {
        var root = Root("Scene");
        var manager = Add<WaypoinyMoveLu>(root, "Manager");
        var parts = new[] { "A", "B" }.Select(n => Marker<InnerEffect>(manager.gameObject, n)).ToArray();
        var child = Marker<InnerEffect>(parts[0].gameObject, "A child");
        // The two parts and the child each get a 5-point trail from x 0.
        foreach (var e in parts.Append(child)) (e.TrailLine, e.SubEffPart, e.speed) = (Trail(root, e.name + " trail", 5), true, 0.1f);
        var skin = Paint(Obj("Skin", root, "Body"), Color.white, Color.white);
        var bone = Paint(Obj("Bone", root, "Skeleton"), Color.white);
        var glow = Obj("Glow", Obj("Effect", root, "InnerEffect"));
        var walker = Marker<WaypointsPart>(root, "Walker");
        var sub = Marker<WaypointsPartSub>(root, "Sub");
        (walker.TrailLine, walker.TweenManager, walker.speed, sub.TrailLine, sub.TweenManager, sub.speed) =
            (Trail(root, "Walk", 3, 100), manager.gameObject, 0.1f, Trail(root, "SubWalk", 5, 200), manager.gameObject, 0.1f);
        root.SetActive(true);
        Frames(1);

        manager.ObjResetEff();
        // Resetting the effects puts every skin and bone slot back on Custom/2SideBumpMap and
        // hides the glow.
        Assert.All(skin.Concat(bone), m => Assert.Equal("Custom/2SideBumpMap", m.shader.name));
        Assert.False(glow.activeSelf);
        manager.TweenStart();
        // TweenStart starts the first part and its child at waypoint 1 and leaves the second part
        // at 0.
        Assert.Equal((1, 1, 0), (parts[0].currentWaypoint, child.currentWaypoint, parts[1].currentWaypoint));

        // For points at 100, 110 and 120 the path repeats the first and last points three times
        // each, giving 7 entries.
        Assert.Equal(new float[] { 100, 100, 100, 110, 120, 120, 120 }, walker.path.Select(t => t.position.x));
        walker.tween();
        StepUntil(() => walker.GetComponent<TrailRenderer>().enabled);
        // The trail first turns on at waypoint 3, which is x 110.
        Assert.Equal(3, walker.currentWaypoint);
        StepUntil(() => walker.currentWaypoint == 7);
        // At waypoint 7 the walker is at 120 with its trail off, the part count is 1 and the
        // second part has started.
        Assert.Equal((false, 120f, 1), (walker.GetComponent<TrailRenderer>().enabled, walker.transform.position.x, manager.CurrentTweenPartNum));
        Assert.Equal(1, parts[1].currentWaypoint);

        sub.tween();
        StepUntil(() => sub.GetComponent<TrailRenderer>().enabled);
        StepUntil(() => sub.currentWaypoint == 6);
        // The sub walker ends at 240, its last point, with the part count back at 0, and the first
        // part and its child restart at waypoint 1.
        Assert.Equal((false, 240f, 0), (sub.GetComponent<TrailRenderer>().enabled, sub.transform.position.x, manager.CurrentTweenPartNum));
        Assert.Equal((1, 1), (parts[0].currentWaypoint, child.currentWaypoint));
        StepUntil(() => child.transform.position.x > 0);
    }

    [Fact]
    public void SectionLoop()
    {
        var root = Root("Scene");
        var path = Add<TweenPath>(root, "Marker");
        var mats = Enumerable.Range(1, 5).Select(i => Obj("pointmat" + i, root)).ToArray();
        (path.TrailLine, path.speed, path.Point1, path.Point2, path.Point3, path.Point4) = (Trail(root, "Trail", 12), 0.1f, 1, 2, 3, 4);
        (path.pointmat1, path.pointmat2, path.pointmat3, path.pointmat4, path.pointmat5) = (mats[0], mats[1], mats[2], mats[3], mats[4]);
        var labels = new[] { Add<UILabel>(root, "Label01"), Add<UILabel>(root, "Label03") };
        var panel = Obj("Panel", root);
        var button = Add<WaypointSetting>(root, "03_Button");
        (button.tweenObj, button.Label, button.Labels, button.panel) = (path.gameObject, labels[1].gameObject, labels.Select(l => l.gameObject).ToArray(), panel);
        labels[0].color = Color.red;
        root.SetActive(true);
        Frames(1);

        Assert.Equal((0f, 12, 1), (path.transform.position.x, path.MaxWayPoint, path.currentWaypoint));
        // Ten more frames are expected to leave the path still on waypoint 1.
        Frames(10);
        Assert.Equal(1, path.currentWaypoint);
        StepUntil(() => path.currentWaypoint == 6);
        // At waypoint 6 only the fifth point marker is on layer 9, and the marker is at x 40.
        Assert.Equal(new[] { 0, 0, 0, 0, 9 }, mats.Select(m => m.layer));
        Assert.Equal(40f, path.transform.position.x);
        StepUntil(() => path.currentWaypoint == 1);
        // Wrapping back to 1 leaves it at x 110, the trail's last point.
        Assert.Equal(110f, path.transform.position.x);

        button.gameObject.SendMessage("OnClick");
        // The button's click sets the section to waypoints 8 to 11 and moves the panel to y −50.
        Assert.Equal((8, 11, -50f), (path.StartWayPoint, path.MaxWayPoint, panel.transform.localPosition.y));
        // The clicked button's label turns red and the other label black, both compared as the
        // values written.
        Assert.Equal((new Color(0, 0, 0, 255), new Color(255, 0, 0, 255)), (labels[0].color, labels[1].color));
        for (int i = 0; i < 100; i++)
        {
            Frames(1);
            // From here on the waypoint stays within the chosen section, 9 to 11, on every frame.
            Assert.InRange(path.currentWaypoint, 9, 11);
        }
        Assert.InRange(path.transform.position.x, 80, 100);
    }

    [Fact]
    public void LoopingTrail()
    {
        var root = Root("Scene");
        var loop = Marker<testTween>(root, "Marker");
        (loop.TrailLine, loop.speed) = (Trail(root, "Trail", 3, 5), 0.1f);
        root.SetActive(true);
        Frames(1);
        var trail = loop.GetComponent<TrailRenderer>();

        loop.tween();
        // The path has 7 entries for 3 points, and the marker starts at x 5 with its trail off.
        Assert.Equal((7, 5f, false), (loop.path.Length, loop.transform.position.x, trail.enabled));
        StepUntil(() => loop.currentWaypoint == 3);
        Assert.True(trail.enabled);
        StepUntil(() => loop.currentWaypoint == 1);
        // Wrapping to waypoint 1 leaves the marker at x 25 with the trail off. It switches on
        // again at waypoint 3.
        Assert.Equal((25f, false), (loop.transform.position.x, trail.enabled));
        StepUntil(() => loop.currentWaypoint == 3);
        Assert.True(trail.enabled);
    }

    [Fact]
    public void FadePartsInTurn()
    {
        var root = Root("Scene");
        var fade = root.AddComponent<InnerSetActive>();
        (fade.Parts, fade.fadeSpeed) = (new[] { Obj("A", root), Obj("B", root) }, 0.25f);
        var parts = new[] { Paint(fade.Parts[0], Color.white, Color.white), Paint(fade.Parts[1], Color.white) };
        root.SetActive(true);
        Frames(3);
        // Without a click, nothing fades over three frames.
        Assert.Equal(Color.white, parts[0][0].color);

        var log = new StringWriter();
        var console = Console.Out;
        // Console output is captured so the test can check that "END" is printed only after the
        // last part fades.
        Console.SetOut(log);
        GUI.Click(new Vector2(150, 150));
        Frames(1);
        // After the click and one frame, part A's slots switch to Transparent/Diffuse at alpha
        // 0.75, and B stays at 1.
        Assert.Equal(("Transparent/Diffuse", 0.75f, 0.75f, 1f), (parts[0][1].shader.name, parts[0][0].color.a, parts[0][1].color.a, parts[1][0].color.a));
        Frames(4);
        // Four frames later A is at 0 (0.75, 0.5, 0.25, 0) and B has started at 0.75, with nothing
        // printed yet.
        Assert.Equal((0f, 0.75f, ""), (parts[0][0].color.a, parts[1][0].color.a, log.ToString()));
        Frames(4);
        // The console is restored before the asserts, so a failing check leaves output redirected
        // no longer.
        Console.SetOut(console);
        Assert.Equal((0f, "END"), (parts[1][0].color.a, log.ToString().Trim()));
    }
}
