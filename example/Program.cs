// The start: plays Unity's part on the stand-in host. It loads a small scene of the viewer's main
// screen as a scene load would (objects inactive, inspector fields set, then activated), plays the
// inner-effect path from the start button's call, and sends one drag gesture to the camera orbit.
using System;
using UnityEngine;

GameObject Child(string name, GameObject parent, string tag = "Untagged")
{
    var o = new GameObject(name) { tag = tag };
    if (parent) o.transform.parent = parent.transform;
    return o;
}

Engine.Reset();
var scene = Child("Scene", null);
scene.SetActive(false);

// The body mesh keeps its material colours at Start.
var body = Child("Body", scene, "Body");
body.AddComponent<Renderer>().materials[0].color = new Color(0.9f, 0.75f, 0.6f);
body.AddComponent<BodyColorSet>();

// One text line, Content/Line01/Text_1, whose Red label flows over its Black one; its text camera.
var textCamera = Child("TextCamera", scene).AddComponent<UIDraggableCamera>();
var text = Child("Text_1", Child("Line01", Child("Content", scene)));
var black = Child("Black", text).AddComponent<UILabel>();
black.width = 200;
var red = Child("Red", text).AddComponent<UILabel>();
text.AddComponent<UIDragCamera>().draggableCamera = textCamera;
text.AddComponent<TextFlow>();

// The path: a TrailLine of six waypoints, and a manager whose part "0" holds the marker.
var trailLine = Child("TrailLine", scene);
for (int i = 0; i < 6; i++)
    Child(i.ToString(), trailLine).transform.localPosition = new Vector3(i * 10, i % 2 * 5, 0);
var manager = Child("WaypointMove", scene).AddComponent<WaypointMove>();
var marker = Child("Marker", Child("0", manager.gameObject));
marker.AddComponent<TrailRenderer>();
var effect = marker.AddComponent<InnerEffect>();
effect.TrailLine = trailLine.transform;
effect.TweenManager = manager.gameObject;
effect.speed = 0.2f;
effect.ContentTextName = "Text_";
effect.OriginTextName = "Origin_";
effect.WPspot = new[] { new WayPointSpot { WayPointSpotNo = 2, TextNo = "1" } };

// The camera rig: the main camera on the orbit, and the UI cameras that the drag's raycasts read.
var cameraTarget = Child("CameraTarget", scene);
var orbit = Child("OrbitObj", scene);
var cameraOrbit = Child("CameraOrbit", scene);
var mainCamera = Child("MainCamera", cameraOrbit, "MainCamera");
mainCamera.AddComponent<Camera>();
Child("MenuCamera", scene).AddComponent<Camera>();
Child("PopupCamera", scene).AddComponent<Camera>();
var touch = mainCamera.AddComponent<TouchControl>();
touch.CameraTarget = cameraTarget.transform;
touch.OrbitObj = orbit.transform;
touch.CameraOrbit = cameraOrbit.transform;

scene.SetActive(true);
Engine.Step();

// The start button's call; index n shows the marker on waypoint n-2, setting off for waypoint n-1.
manager.WayPointMoveStart();
int index = effect.currentWaypoint;
bool flowed = false;
for (int frame = 0; frame < 1000; frame++)
{
    Engine.Step();
    if (!flowed && red.width > black.width)
    {
        flowed = true;
        Console.WriteLine($"text line flowed: red width {red.width} > black width {black.width}");
    }
    if (effect.currentWaypoint == index) continue;
    if (effect.currentWaypoint < index)
    {
        Console.WriteLine($"path ended: the manager started part \"{manager.TweenObject.name}\" again");
        break;
    }
    index = effect.currentWaypoint;
    Console.WriteLine($"waypoint index {index}: marker at {marker.transform.position}");
}

// One orbit drag as FingerGestures would send it.
Console.WriteLine($"orbit angle before the drag: {TouchControl.x}, orbit at {orbit.transform.position}");
mainCamera.SendMessage("OnDrag", new DragGesture { Position = new Vector2(512, 384), DeltaMove = new Vector2(400, 20) });
Console.WriteLine($"orbit angle after the drag:  {TouchControl.x}, orbit at {orbit.transform.position}");
