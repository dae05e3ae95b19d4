using UnityEngine;
using Xunit;

public class CameraTests : Host
{
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    [Fact]
    public void CameraOrbit()
    {
        TouchControl._LockSpeed = 1;
        var root = Root("Scene");
        var main = Add<Camera>(root, "Main", "MainCamera");
        for (int i = 1; i <= 2; i++) Add<Camera>(root, "UICamera" + i).transform.localPosition = new Vector3(0, 0, -10);
        var menu = Add<Collider>(root, "Menu");
        (menu.gameObject.layer, menu.transform.localPosition, menu.size) = (8, new Vector3(-500, 0, 0), new Vector3(20, 20, 20));
        var touch = main.gameObject.AddComponent<TouchControl>();
        (touch.CameraTarget, touch.OrbitObj, touch.CameraOrbit, touch.MaxZoom) = (Obj("Target", root).transform, Obj("Orbit", root).transform, Obj("CameraOrbit", root).transform, 10);
        touch.CameraTarget.localPosition = new Vector3(1, 2, 3);
        root.SetActive(true);
        Frames(1);
        void Drag(string message, float dx, float dy, float x = 512) =>
            main.gameObject.SendMessage(message, new DragGesture { Position = new Vector2(x, 384), DeltaMove = new Vector2(dx, dy) });

        Assert.Equal(15, main.fieldOfView);
        // The target is at (1, 2, 3), so after one frame the orbit point sits 60 above it and 300
        // behind it.
        Near(new Vector3(1, 62, 303), touch.OrbitObj.position);
        Near(new Vector3(0, 180, 0), touch.CameraOrbit.eulerAngles);

        Drag("OnDrag", 100, 10);
        // A 100-pixel horizontal drag turns the value from the 180 seen on CameraOrbit to 180.25,
        // so the scale is 0.0025 per pixel.
        Assert.Equal(180.25f, TouchControl.x, 4);
        Near(new Vector3(0, 180.25f, 0), touch.OrbitObj.eulerAngles);
        Drag("OnDrag", 10, 100);
        Assert.Equal(-0.12f, TouchControl.y, 4);
        Drag("OnDrag", 0, 1e6f);
        // A huge vertical drag is expected to stop at -100 rather than grow with the drag.
        Assert.Equal(-100, TouchControl.y);
        Drag("OnDrag", 100, 0, 12);
        TouchControl._LockSpeed = 0;
        Drag("OnDrag", 100, 0);
        TouchControl._LockSpeed = 1;
        Assert.Equal(180.25f, TouchControl.x, 4);

        main.gameObject.SendMessage("OnPinch", new PinchGesture { Delta = 50 });
        // This first pinch leaves the field of view at 15; only after the two-finger drag and
        // another drag does a pinch take effect.
        Assert.Equal(15, main.fieldOfView);
        Drag("OnTwoFingerDrag", 0, 100);
        var orbit = touch.OrbitObj.position;
        // The 100-pixel two-finger drag is expected to put CameraOrbit 20 below the orbit point in
        // the orbit's own frame.
        Near(orbit + touch.OrbitObj.rotation * new Vector3(0, -20, 0), touch.CameraOrbit.position);
        Drag("OnDrag", 100, 0);
        Assert.Equal(180.25f, TouchControl.x, 4);
        main.gameObject.SendMessage("OnPinch", new PinchGesture { Delta = 50 });
        // Worked: 15 - 50 * 0.02 * 2.1 = 12.9, where 0.02 is the frame time that Frames steps
        // with.
        Assert.Equal(15 - 50 * 0.02f * 2.1f, main.fieldOfView, 4);
        main.gameObject.SendMessage("OnPinch", new PinchGesture { Delta = 1000 });
        // A pinch of 1000 would go far past the limit, so it stops at MaxZoom, which is set to 10.
        Assert.Equal(10, main.fieldOfView);

        Frames(13);
        Drag("OnTwoFingerDrag", 1000, 0);
        Assert.True(Mathf.Abs((touch.CameraOrbit.position - touch.OrbitObj.position).x) > 150);
        Frames(13);
        Drag("OnDrag", 1, 0);
        // After 13 more frames, a one-pixel drag is expected to bring CameraOrbit back onto the
        // orbit point.
        Near(touch.OrbitObj.position, touch.CameraOrbit.position);
    }

    [Fact]
    public void LookAtTarget()
    {
        var root = Root("Scene");
        var target = Obj("Target", root);
        target.transform.localPosition = new Vector3(0, 0, 10);
        var eye = Obj("Eye", root);
        var body = eye.AddComponent<Rigidbody>();
        var look = eye.AddComponent<SmoothLook>();
        look.target = target.transform;
        var idle = Obj("Idle", root).AddComponent<SmoothLook>();
        root.SetActive(true);
        Frames(1);
        Assert.True(body.freezeRotation);
        Near(Vector3.zero, eye.transform.eulerAngles);

        target.transform.localPosition = new Vector3(10, 0, 0);
        Frames(1);
        Near(new Vector3(0, 90, 0), eye.transform.eulerAngles);
        target.transform.localPosition = new Vector3(0, 10, 10);
        Frames(1);
        // A target 10 up and 10 ahead gives a pitch of -45 degrees, which eulerAngles wraps into 0
        // to 360 as 315; the SmoothLook with no target is expected to stay unturned.
        Near(new Vector3(315, 0, 0), eye.transform.eulerAngles);
        Near(Vector3.zero, idle.transform.eulerAngles);
    }

    [Fact]
    public void LoadingScreen()
    {
        var root = Root("Scene");
        var other = Add<LoadingScene>(root, "Background");
        var spinner = Add<LoadingScene>(root, "NowLoading");
        root.SetActive(true);
        Frames(1);
        Assert.Equal((0, 356f), (Application.loadedLevel, spinner.transform.eulerAngles.z));
        Frames(3);
        // The level loads on the frame after it is asked for, so it reads 0 after the first frame
        // and 1 three frames later, while the spinner stays at 356 and Background is expected not
        // to turn.
        Assert.Equal((1, 356f, 0f), (Application.loadedLevel, spinner.transform.eulerAngles.z, other.transform.eulerAngles.z));
    }
}
