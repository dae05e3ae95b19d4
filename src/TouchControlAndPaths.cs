/*
 * Drives an orbit camera from touch gestures and moves markers along waypoint chains built from
 * the children of a trail object. TouchControl turns one-finger drags into yaw and pitch,
 * two-finger drags into a pan offset and pinches into a field-of-view change, then
 * LateCameraUpdate places the orbit objects from static angles and a static offset vector. The
 * path movers collect waypoint Transforms, and each tween call schedules one iTween move whose
 * oncomplete names tween again, so the chain advances one index per finished move. WaypointSetting
 * rewrites the range that TweenPath loops over. WaypointsPart and WaypointsPartSub hand off to a
 * WaypoinyMoveLu manager, which starts the next child part through its InnerEffect components.
 */
using UnityEngine;

/// <summary>
/// Orbit state lives in the static x and y angles and the static distance offset, so every instance
/// and any other script share it; each gesture handler edits that state and then calls
/// LateCameraUpdate to apply it.
/// </summary>
public class TouchControl : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform model;
    public UnityEngine.Transform CameraTarget;
    public UnityEngine.Transform OrbitObj;
    public UnityEngine.Transform CameraOrbit;
    public static UnityEngine.Vector3 distance;
    private UnityEngine.Quaternion rotation;
    public float xSpeed = 2.5f;
    public float ySpeed = 1.2f;
    public float yMinLimit = -100f;
    public float yMaxLimit = 100f;
    private UnityEngine.Vector3 ResetPositionValue;
    public float z;
    public static float x;
    public static float y;
    private UnityEngine.Vector3 position;
    private bool EscapesCamera;
    public float MaxZoom;
    private float camera_distance = 45f;
    private UnityEngine.Vector3 MovePosition;
    private UnityEngine.RaycastHit hit;
    private UnityEngine.Shader shader1;
    private UnityEngine.Shader shader2;
    /// <summary>
    /// Multiplies every drag, pan and pinch step, so a value of 0 freezes camera input without
    /// removing the handlers.
    /// </summary>
    public static float _LockSpeed = 1f;
    /// <summary>
    /// Static timestamp that two-finger drags and pinches push 0.25 s ahead.
    /// </summary>
    public static float nextTapTime;
    public static bool DoNotTextEffect = true;
    /// <summary>
    /// One-finger drags are ignored until Time.time reaches this; two-finger drags and pinches push
    /// it 0.25 s ahead so the same touches do not also rotate.
    /// </summary>
    private float nextDragTime;
    private UnityEngine.Vector3 Move;
    /// <summary>
    /// Pushed ahead only by pinches, so panning pauses for 0.25 s after each pinch step.
    /// </summary>
    private float nextTwoFingerDrag;
    /// <summary>
    /// Dominant-axis delta of the latest two-finger drag. OnPinch acts only when its magnitude is
    /// at least 0.3, so a pinch before any such drag is ignored, because Pinch starts at 0.
    /// </summary>
    private float Pinch;
    /// <summary>
    /// Holds the main camera's field of view in degrees. The setter keeps it between MaxZoom and
    /// 45, so a smaller MaxZoom allows a narrower view.
    /// </summary>
    private float Camera_distance {
        get {
            return camera_distance;
        }
        set {
            camera_distance = UnityEngine.Mathf.Clamp(value, MaxZoom, 45f);
        }
    }
    // Use this for initialization
    private void Start() {
        // Goes through the clamp, so with a MaxZoom above 15 the starting view is MaxZoom instead.
        Camera_distance = 15f;
        // With x = 180 and y = 0 set below, Euler(0, 180, 0) turns this offset into (0, 60, 300)
        // relative to CameraTarget.
        distance = new UnityEngine.Vector3(0f, 60f, -300f);
        // rigidbody is the legacy shortcut for an attached Rigidbody; freezing its rotation keeps
        // physics from turning this object.
        if (rigidbody) {
            rigidbody.freezeRotation = true;
        }
        MovePosition = UnityEngine.Vector3.zero;
        x = 180f;
        y = 0f;
        z = 0f;
        rotation = UnityEngine.Quaternion.Euler(y, x, z);
        // Applies the initial angles at once, so the orbit objects are placed before any gesture
        // arrives.
        LateCameraUpdate();
    }
    private void OnTap(TapGesture gesture) {
    }
    void OnDrag(DragGesture gesture) {

        // Blocked for 0.25 s after two-finger drags or pinches.
        if (UnityEngine.Time.time < nextDragTime) {
            return;
        }

        // A touch that hits anything on layer 8 through camera 1 or camera 2 of Camera.allCameras
        // is ignored. The array must hold at least three cameras for these indexes.
        UnityEngine.Ray ray1 = UnityEngine.Camera.allCameras[1].ScreenPointToRay(gesture.Position);
        if (UnityEngine.Physics.Raycast(ray1, out hit)) {
            if (hit.transform.gameObject.layer == 8) {
                return;
            }
        }

        UnityEngine.Ray ray2 = UnityEngine.Camera.allCameras[2].ScreenPointToRay(gesture.Position);
        if (UnityEngine.Physics.Raycast(ray2, out hit)) {
            if (hit.transform.gameObject.layer == 8) {
                return;
            }
        }




        // Only the dominant axis of the drag applies, so a diagonal swipe turns either yaw or
        // pitch, never both, and equal components change neither. Example: xSpeed 2.5 and
        // DeltaMove.x 40 add 2.5 × 0.001 × 40 = 0.1 degrees to x.
        if (UnityEngine.Mathf.Abs(gesture.DeltaMove.x) > UnityEngine.Mathf.Abs(gesture.DeltaMove.y)) {
            x += xSpeed * 0.001f * gesture.DeltaMove.x * _LockSpeed;
        }

        if (UnityEngine.Mathf.Abs(gesture.DeltaMove.y) > UnityEngine.Mathf.Abs(gesture.DeltaMove.x)) {
            // Pitch is subtracted, so a positive vertical delta lowers y.
            y -= ySpeed * 0.001f * gesture.DeltaMove.y * _LockSpeed;
        }


        // Only pitch is limited; yaw x grows without bound.
        y = ClampAngle(y, yMinLimit, yMaxLimit);

        LateCameraUpdate();
    }
    void OnTwoFingerDrag(DragGesture gesture) {
        if (UnityEngine.Time.time < nextTwoFingerDrag) {
            return;
        }


        // Uses the same layer-8 test as OnDrag, so a two-finger gesture over such an object pans
        // nothing.
        UnityEngine.Ray ray1 = UnityEngine.Camera.allCameras[1].ScreenPointToRay(gesture.Position);
        if (UnityEngine.Physics.Raycast(ray1, out hit)) {
            if (hit.transform.gameObject.layer == 8) {
                return;
            }
        }

        UnityEngine.Ray ray2 = UnityEngine.Camera.allCameras[2].ScreenPointToRay(gesture.Position);
        if (UnityEngine.Physics.Raycast(ray2, out hit)) {
            if (hit.transform.gameObject.layer == 8) {
                return;
            }
        }

        // Scales the delta by 0.2 and subtracts it from the pan offset. Example: DeltaMove (10, 0)
        // with _LockSpeed 1 moves MovePosition by (-2, 0, 0).
        Move = UnityEngine.Vector3.right * gesture.DeltaMove.x + UnityEngine.Vector3.up * gesture.DeltaMove.y;
        Move = Move * 0.2f;
        Move *= _LockSpeed;

        MovePosition -= Move;


        // Pushes both timestamps 0.25 s ahead; OnDrag returns early until then.
        nextTapTime = UnityEngine.Time.time + 0.25f;
        nextDragTime = UnityEngine.Time.time + 0.25f;





        // Stores the dominant axis component for the pinch gate. When both components are equal,
        // Pinch keeps its previous value.
        if (UnityEngine.Mathf.Abs(gesture.DeltaMove.x) > UnityEngine.Mathf.Abs(gesture.DeltaMove.y)) {
            Pinch = gesture.DeltaMove.x;
        }

        else if (UnityEngine.Mathf.Abs(gesture.DeltaMove.y) > UnityEngine.Mathf.Abs(gesture.DeltaMove.x)) {
            Pinch = gesture.DeltaMove.y;
        }

        LateCameraUpdate();




    }
    void OnPinch(PinchGesture gesture) {
        // Pinch is never cleared here, so a single two-finger drag with a large enough delta keeps
        // enabling later pinches.
        if (UnityEngine.Mathf.Abs(Pinch) < 0.3f) {
            return;
        }

        // A positive Delta narrows the view. Example: Delta 10, a fixedDeltaTime of 0.02 and
        // _LockSpeed 1 lower the field of view by 10 × 0.02 × 2.1 = 0.42 degrees, and then the
        // setter clamps the result.
        Camera_distance -= gesture.Delta * UnityEngine.Time.fixedDeltaTime * 2.1f * _LockSpeed;
        // Blocks drags and pans for 0.25 s after each pinch step.
        nextDragTime = UnityEngine.Time.time + 0.25f;
        nextTapTime = UnityEngine.Time.time + 0.25f;
        nextTwoFingerDrag = UnityEngine.Time.time + 0.25f;
        LateCameraUpdate();
    }
    void OnFingerDown() {

    }


    /// <summary>
    /// Applies the shared state. It sets the field of view, then places OrbitObj at the orbit point
    /// and CameraOrbit at that point plus the rotated pan, unless the pan has drifted too far.
    /// </summary>
    void LateCameraUpdate() {
        UnityEngine.Camera.main.fieldOfView = Camera_distance; //값의 의미는 카메라의 시야를 설정한다.
        // Without a CameraTarget only the field of view is updated.
        if (!CameraTarget) {
            return;
        }
        // Offset between the unpanned orbit point and the panned CameraOrbit from the previous
        // placement, so it measures how far MovePosition has pushed the view.
        ResetPositionValue = OrbitObj.transform.position - CameraOrbit.transform.position;
        // The escape flag changes only while no finger is down. It turns on when any axis exceeds
        // 150 and off when every axis is under 150; an axis at exactly 150 with none above leaves
        // it as it was.
        if (UnityEngine.Input.touchCount < 1) {
            if (UnityEngine.Mathf.Abs(ResetPositionValue.x) > 150 ||
               UnityEngine.Mathf.Abs(ResetPositionValue.y) > 150 ||
               UnityEngine.Mathf.Abs(ResetPositionValue.z) > 150) {
                EscapesCamera = true;
            }
            else if (UnityEngine.Mathf.Abs(ResetPositionValue.x) < 150 &&
             UnityEngine.Mathf.Abs(ResetPositionValue.y) < 150 &&
             UnityEngine.Mathf.Abs(ResetPositionValue.z) < 150) {
                EscapesCamera = false;
            }
        }





        // Escaped: the pan is discarded, CameraOrbit snaps back to the last orbit point and
        // rotation is not updated. On the next call with no finger down the offset is zero, which
        // clears the flag.
        if (EscapesCamera) {
            MovePosition = UnityEngine.Vector3.zero;
            CameraOrbit.transform.position = position;
            return;

        }


        if (!EscapesCamera) {
            rotation = UnityEngine.Quaternion.Euler(y, x, z);



            OrbitObj.transform.rotation = rotation;
            CameraOrbit.transform.rotation = rotation;
            // Orbit point: the static distance offset turned by the current yaw and pitch, placed
            // around the target.
            position = rotation * distance + CameraTarget.position;


            OrbitObj.transform.position = position;
            // The pan is rotated with the view, so a horizontal MovePosition slides along
            // CameraOrbit's own right axis.
            CameraOrbit.transform.position = position + rotation * MovePosition;




        }









    }
    /// <summary>
    /// Wraps the angle by 360 at most once and then clamps it. Example with the default limits:
    /// -370 becomes -10 and stays there, while 250 is not wrapped and clamps to 100.
    /// </summary>
    static float ClampAngle(float angle, float min, float max) {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return UnityEngine.Mathf.Clamp(angle, min, max);
    }

    void OnGUI() {
    }

}

/// <summary>
/// Loops a marker through path[StartWayPoint] to path[MaxWayPoint - 1] with iTween and switches the
/// layers of five marker objects as the index passes Point1 to Point4.
/// </summary>
public class TweenPath : UnityEngine.MonoBehaviour
{

    public UnityEngine.Transform TrailLine;
    public UnityEngine.Transform[] path;
    public int currentWaypoint;
    public float speed;

    public bool TweenOn;
    public int StartWayPoint;
    public int MaxWayPoint;

    /// <summary>
    /// Waypoint indices at which tween passes layer 9 from one pointmat object to the next.
    /// </summary>
    public int Point1;
    public int Point2;
    public int Point3;
    public int Point4;
    public int Point5;


    public UnityEngine.GameObject pointmat1;
    public UnityEngine.GameObject pointmat2;
    public UnityEngine.GameObject pointmat3;
    public UnityEngine.GameObject pointmat4;
    public UnityEngine.GameObject pointmat5;

    /// <summary>
    /// Applies only to the move to StartWayPoint, which adds a short pause at the start of each
    /// lap.
    /// </summary>
    private float delaytime = 0.2f;

    /// <summary>
    /// Collects the waypoints from TrailLine's children in order, snaps to the first one and sets
    /// the range to the whole path. Without TrailLine, path must already be filled in the
    /// inspector.
    /// </summary>
    public void Start()
    {
        StartWayPoint = 0;
        if (TrailLine)
        {
            path = new UnityEngine.Transform[TrailLine.childCount];
            for (int i = 0; i < TrailLine.childCount; i++)
            {
                path[i] = TrailLine.GetChild(i);
            }
            MaxWayPoint = TrailLine.childCount;
        }

        transform.position = path[0].transform.position;
        transform.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
        currentWaypoint = 0;

        tween();


    }
    /// <summary>
    /// Called once to start and then by iTween at the end of each move. Each call schedules the
    /// move to path[currentWaypoint] and then advances the index, so the index names the next
    /// target.
    /// </summary>
    public void tween()
    {
        // Wraps past the end of the range back to StartWayPoint. Example with StartWayPoint 2 and
        // MaxWayPoint 5: the targets are 2, 3 and 4, then index 5 wraps to 2.
        if (currentWaypoint > MaxWayPoint - 1)
        {
            currentWaypoint = StartWayPoint;
        }

        // Layer changes happen before the move starts and depend on the index about to be
        // targeted. Several conditions can match one index; they run in this order, and the later
        // one wins on the same object.
        if (currentWaypoint == 0)
        {
            pointmat2.layer = 0;
        }

        if (currentWaypoint == Point1)
        {
            pointmat1.layer = 0;
            pointmat2.layer = 9;
        }
        if (currentWaypoint == Point2)
        {
            pointmat2.layer = 0;
            pointmat3.layer = 9;
        }

        if (currentWaypoint == Point3)
        {
            pointmat3.layer = 0;
            pointmat4.layer = 9;
        }

        if (currentWaypoint == Point4)
        {
            pointmat4.layer = 0;
            pointmat5.layer = 9;
        }
        // Index 65 puts pointmat1 back on layer 9; this only matters when the range reaches that
        // index.
        if (currentWaypoint == 65)
        {
            pointmat1.layer = 9;
        }

        // The first target of each lap waits delaytime and later targets start at once. An index
        // below StartWayPoint schedules nothing, which ends the chain.
        if (currentWaypoint == StartWayPoint)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", path[StartWayPoint], "axis", "xyz", "time", speed, "delay", delaytime, "easetype", "linear", "oncomplete", "tween", "looktime", 0.4));
        }
        if (currentWaypoint > StartWayPoint)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", path[currentWaypoint], "axis", "xyz", "time", speed, "easetype", "linear", "oncomplete", "tween", "looktime", 0.4));
        }

        currentWaypoint++;
    }
}

/// <summary>
/// Offers a tween method that only writes a fixed log message.
/// </summary>
public class TweenPathPart : UnityEngine.MonoBehaviour
{
    public void tween()
    {
        UnityEngine.Debug.Log("bbaksyer");
    }
}

/// <summary>
/// While TwinkleActive is set, drives the material's _RimPower back and forth every frame; clearing
/// it leaves the last value in place.
/// </summary>
public class Twinkle : MonoBehaviour
{
    public bool TwinkleActive = false;
    // Update is called once per frame
    void Update()
    {
        TwinkleEffect();
    }

    void TwinkleEffect()
    {
        if (TwinkleActive == false)
        {
            return;
        }

        // PingPong over 0 to 4 at six units per second, so one rise and fall takes 8 / 6 ≈ 1.33 s.
        // Example: at Time.time 1 the input is 6, which gives 8 − 6 = 2.
        float Metal = Mathf.PingPong(Time.time * 6, 4f);
        transform.renderer.material.SetFloat("_RimPower", Metal);
    }



}

/// <summary>
/// Holds inspector values only and has no behaviour of its own.
/// </summary>
public class WaypointEditor : MonoBehaviour {
	public Transform[] _EditTargets;
	public GameObject EWaypoint;
	public GameObject SWaypoint;
	public int StartValue = 2;
	public int EndValue;
	public string ContentName;
}

/// <summary>
/// Steps through child parts named "0", "1" and so on, and starts the InnerEffect components under
/// the current one. CurrentTweenPartNum is the cursor; ObjResetEff and MultiEff rewind it.
/// </summary>
public class WaypointMove : MonoBehaviour
{
    public GameObject TweenObject;
    public int TweenPartNum;
    public int CurrentTweenPartNum;
    public bool TweenOn;

    public void Start()
    {
        // Parts are counted once at start, so children added later are not counted.
        TweenPartNum = transform.childCount;
    }

    /// <summary>
    /// The reset rewinds the cursor to 0, so this start always begins from the first part.
    /// </summary>
    public void WayPointMoveStart()
    {
		
        ObjResetEff();       
        TweenStart();
    }

    public void ObjResetEff()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                // Layer 2 is Unity's built-in Ignore Raycast layer, so physics raycasts skip every
                // grandchild after a reset.
                transform.GetChild(i).GetChild(j).gameObject.layer = 2;
            }
        }
        // FindGameObjectsWithTag returns only active objects, so tagged objects that are inactive
        // keep their children as they are.
        GameObject[] Effects = GameObject.FindGameObjectsWithTag("InnerEffect");
        foreach (GameObject Effect in Effects)
        {
            for (int i = 0; i < Effect.transform.childCount; i++)
            {
                Effect.transform.GetChild(i).gameObject.SetActive(false);
            }

        }

        CurrentTweenPartNum = 0;
        
    }

    /// <summary>
    /// Hides the objects with these tags and the InnerEffect children, then rewinds the cursor
    /// without starting a part.
    /// </summary>
    public void MultiEff()
    {
        // Each of these tags must be defined in the project, or the lookup throws.
        GameObject[] Lights_12pm = GameObject.FindGameObjectsWithTag("12pm");
        foreach (GameObject Lights in Lights_12pm)
        {
            Lights.SetActive(false);
        }
        GameObject[] Lights_12dm = GameObject.FindGameObjectsWithTag("12dm");
        foreach (GameObject Lights in Lights_12dm)
        {
            Lights.SetActive(false);
        }
        GameObject[] Lights_8ex = GameObject.FindGameObjectsWithTag("8ex");
        foreach (GameObject Lights in Lights_8ex)
        {
            Lights.SetActive(false);
        }
        AllOff();
        

        CurrentTweenPartNum = 0;
    }
    public void AllOff()
    {
        GameObject[] Effects = GameObject.FindGameObjectsWithTag("InnerEffect");
        foreach (GameObject Effect in Effects)
        {
            for (int i = 0; i < Effect.transform.childCount; i++)
            {
                Effect.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Activates all parts first. When the cursor has reached the part count, it hides them again
    /// and rewinds, so only the part chosen below is shown.
    /// </summary>
    public void TweenStart()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
        // Example with three parts: a cursor of 3 hides parts 0 to 2 and rewinds to 0, and part
        // "0" is then reactivated below.
        if (CurrentTweenPartNum == TweenPartNum)
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }
            CurrentTweenPartNum = 0;
        }
        if (CurrentTweenPartNum < TweenPartNum)
        {
            // Parts are found by name, so each index from 0 to TweenPartNum - 1 must have a child
            // named with that number.
            TweenObject = transform.FindChild(CurrentTweenPartNum.ToString()).gameObject;
            if (TweenObject.transform.childCount != 0)
            {
                for (int i = 0; i < TweenObject.transform.childCount; i++)
                {
                    // Each child of the part must carry InnerEffect. A child flagged StartPart
                    // first sets the width of every active Red_Text label to 0.
                    if (TweenObject.transform.GetChild(i).GetComponent<InnerEffect>().StartPart)
                    {
                        GameObject[] Red_Texts = GameObject.FindGameObjectsWithTag("Red_Text");
                        foreach (GameObject Red_Text in Red_Texts)
                        {
                            Red_Text.GetComponent<UILabel>().width = 0;
                        }
                    }
						// Activation comes before ResetTween and tween on each child, and it
						// happens only for parts that have children.
						TweenObject.SetActive(true);
						TweenObject.transform.GetChild(i).GetComponent<InnerEffect>().ResetTween();
                    TweenObject.transform.GetChild(i).GetComponent<InnerEffect>().tween();
                }
            }           
        }
    }

    }

/// <summary>
/// Handles clicks for a row of buttons. The button's own name picks a waypoint range for the
/// TweenPath on tweenObj, restarts it from the range start, highlights Label and shifts panel
/// vertically.
/// </summary>
public class WaypointSetting : MonoBehaviour
{
    public GameObject tweenObj;
    public GameObject Label;
    public GameObject[] Labels;
    public GameObject panel;
    void OnClick()
    {
        // Every label is reset first, so only the clicked button's Label stays highlighted.
        foreach (var View in Labels)
        {
            View.GetComponent<UILabel>().color = new Color(0, 0, 0, 255);
        }
        // Each range begins where the previous one ends, and MaxWayPoint is exclusive. Example:
        // 01_Button loops waypoints 2, 3 and 4, and 10_Button loops 27 to 31. Names that match no
        // branch only reset the label colours.
        if (transform.name == "01_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 2;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 2;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 5;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            Debug.Log(panel.transform.position.y);
            // The local y of panel is set for each button, from −90 for 01_Button up to 90 for
            // 10_Button in steps of 20.
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, -90, panel.transform.localPosition.z);
        }
        if (transform.name == "02_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 5;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 5;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 8;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, -70, panel.transform.localPosition.z);
        }
        if (transform.name == "03_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 8;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 8;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 11;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, -50, panel.transform.localPosition.z);
        }
        if (transform.name == "04_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 11;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 11;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 13;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, -30, panel.transform.localPosition.z);
        }
        if (transform.name == "05_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 13;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 13;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 15;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, -10, panel.transform.localPosition.z);
        }
        if (transform.name == "06_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 15;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 15;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 18;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, 10, panel.transform.localPosition.z);
        }
        if (transform.name == "07_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 18;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 18;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 21;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, 30, panel.transform.localPosition.z);
        }
        if (transform.name == "08_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 21;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 21;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 24;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, 50, panel.transform.localPosition.z);
        }
        if (transform.name == "09_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 24;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 24;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 27;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, 70, panel.transform.localPosition.z);
        }
        if (transform.name == "10_Button")
        {
            tweenObj.GetComponent<TweenPath>().StartWayPoint = 27;
            tweenObj.GetComponent<TweenPath>().currentWaypoint = 27;
            tweenObj.GetComponent<TweenPath>().MaxWayPoint = 32;
            tweenObj.GetComponent<TweenPath>().tween();
            Label.GetComponent<UILabel>().color = new Color(255, 0, 0, 255);
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, 90, panel.transform.localPosition.z);
        }
    }
}

/// <summary>
/// Moves its object along a padded copy of TrailLine's children and shows a TrailRenderer for the
/// middle stretch. Near the end it tells the WaypoinyMoveLu on TweenManager to start the next part.
/// </summary>
public class WaypointsPart : MonoBehaviour
{
	public Transform TrailLine;
	public GameObject TweenManager;
    public Transform[] path;
	public int currentWaypoint;
	public float speed;

    public bool first = false;

	/// <summary>
	/// Number of indexes before the end of path at which the handoff fires. It must be between 1
	/// and path.Length for the handoff to fire at all, and larger values start the next part
	/// earlier.
	/// </summary>
	public int NextStartLine = 1;
	void Awake ()
	{
		if (TrailLine)
		{
        // The first and last children appear three times each, so TrailLine needs at least one
        // child. Example with children A, B, C: path is A, A, A, B, C, C, C (length 7). A move
        // between equal points takes speed seconds in place, which gives pauses at both ends.
        path = new Transform[TrailLine.childCount+4];
		
        path[0] = TrailLine.GetChild(0);
        path[1] = TrailLine.GetChild(0);

        for (int i = 0; i < TrailLine.childCount; i++)
        {
            
            path[i + 2] = TrailLine.GetChild(i);
        }
        path[TrailLine.childCount + 2] = TrailLine.GetChild(TrailLine.childCount-1);
        path[TrailLine.childCount + 3] = TrailLine.GetChild(TrailLine.childCount-1);
		}
        // Places the object on path[0]; without TrailLine, path must already be filled in.
        ResetTween();
		
	}

	public void ResetTween()
	{
		transform.position = path[0].transform.position;
		transform.eulerAngles = new Vector3(0, 0, 0);
		currentWaypoint = 0;
	}

	/// <summary>
	/// Called by the manager and then by iTween after each move. Each call handles the index
	/// currentWaypoint and then advances it.
	/// </summary>
	public void tween()
	{
        // With the default NextStartLine of 1 and the 7-entry example, the handoff fires at index
        // 6, after the last move. The manager is advanced only while its cursor is below the part
        // count, and its TweenStart rewinds once the cursor reaches the count.
        if (currentWaypoint == path.Length - NextStartLine)
        {
            if (TweenManager.GetComponent<WaypoinyMoveLu>().CurrentTweenPartNum < TweenManager.GetComponent<WaypoinyMoveLu>().TweenPartNum)
            {
                TweenManager.GetComponent<WaypoinyMoveLu>().CurrentTweenPartNum++;
                TweenManager.GetComponent<WaypoinyMoveLu>().TweenStart();
            }
        }
		// Index path.Length − 1 turns the trail off and schedules no move, which ends this chain.
		if (currentWaypoint == path.Length-1) 
		{
            gameObject.GetComponent<TrailRenderer>().enabled = false;
		}
		if (currentWaypoint == 0) 
		{
			// The object already sits on path[0] after ResetTween, so this first move only waits 1
			// s plus speed.
			iTween.MoveTo(gameObject, iTween.Hash("position",path[currentWaypoint],"axis","xyz","time",speed,"delay",1.0,"easetype","linear","oncomplete","tween"));
		}
		
		if (currentWaypoint > 0 && currentWaypoint < path.Length-1) 
		{
            iTween.MoveTo(gameObject, iTween.Hash("position", path[currentWaypoint], "axis", "xyz", "time", speed, "easetype", "linear", "oncomplete", "tween"));
		}
        // The trail starts with the move to path[2], which in the padded path is still the first
        // child, so the line begins at the first point.
        if(currentWaypoint == 2)
		{
            gameObject.GetComponent<TrailRenderer>().enabled = true;
			
		}
		currentWaypoint ++;
        
		
	}

}

/// <summary>
/// Works like WaypointsPart but with an unpadded path: it hides its trail and advances the manager
/// only after reaching the last point.
/// </summary>
public class WaypointsPartSub : MonoBehaviour
{
    public Transform TrailLine;
    public GameObject TweenManager;
    public Transform[] path;
    public int currentWaypoint;
    public float speed;

    void Awake()
    {
        if (TrailLine)
        {
            // The path is the children in order. Example with A, B, C: the object moves to A after
            // 1 s, then to B and C, and the call at index 3 ends the chain.
            path = new Transform[TrailLine.childCount];

            for (int i = 0; i < TrailLine.childCount; i++)
            {

                path[i] = TrailLine.GetChild(i);
            }
         
        }
        ResetTween();

    }

    public void ResetTween()
    {
        transform.position = path[0].transform.position;
        transform.eulerAngles = new Vector3(0, 0, 0);

        currentWaypoint = 0;
    }

    public void tween()
    {
        // One past the last index, once the marker stands on the last point, only hides the trail
        // and advances the manager. No further move is scheduled.
        if (currentWaypoint == path.Length)
        {
            gameObject.GetComponent<TrailRenderer>().enabled = false;
            if (TweenManager.GetComponent<WaypoinyMoveLu>().CurrentTweenPartNum < TweenManager.GetComponent<WaypoinyMoveLu>().TweenPartNum)
            {
                TweenManager.GetComponent<WaypoinyMoveLu>().CurrentTweenPartNum++;
                TweenManager.GetComponent<WaypoinyMoveLu>().TweenStart();
            }

        }

        // As in WaypointsPart, the object already sits on path[0], so this first move is a wait.
        if (currentWaypoint == 0)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", path[currentWaypoint], "axis", "xyz", "time", speed, "delay", 1.0, "easetype", "linear", "oncomplete", "tween", "looktime", 0.4));
        }

        if (currentWaypoint > 0 && currentWaypoint < path.Length)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", path[currentWaypoint], "axis", "xyz", "time", speed, "easetype", "linear", "oncomplete", "tween", "looktime", 0.4));
        }
        // The trail switches on with the move to path[2], so the stretch from path[0] to path[1]
        // is never drawn; a path with fewer than three points never turns it on.
        if (currentWaypoint == 2 && currentWaypoint < path.Length)
        {
            gameObject.GetComponent<TrailRenderer>().enabled = true;
        }
        currentWaypoint++;
    }

}

/// <summary>
/// Manager that the part movers call back into. CurrentTweenPartNum indexes its children, and
/// TweenStart starts the InnerEffect components of the child at that index.
/// </summary>
public class WaypoinyMoveLu : MonoBehaviour
{
    public GameObject TweenObject;
    public int TweenPartNum;
    public int CurrentTweenPartNum;
    public bool TweenOn;

    private Shader shader1;

    public void Start()
    {
        // Counted once at start; the part movers compare the cursor against this value.
        TweenPartNum = transform.childCount;

    }

    /// <summary>
    /// Hides the children of every active InnerEffect-tagged object and switches all materials on
    /// active Body, Organs and Skeleton objects to the shader found by name. It then rewinds the
    /// cursor and does not start a part.
    /// </summary>
    public void ObjResetEff()
    {
        GameObject[] Effects = GameObject.FindGameObjectsWithTag("InnerEffect");
        foreach (GameObject Effect in Effects)
        {
            for (int i = 0; i < Effect.transform.childCount; i++)
            {
                Effect.transform.GetChild(i).gameObject.SetActive(false);
            }

        }
        shader1 = Shader.Find("Custom/2SideBumpMap");
        GameObject[] Body_Wire = GameObject.FindGameObjectsWithTag("Body");
        foreach (GameObject Wire in Body_Wire)
        {
            for (int j = 0; j < Wire.renderer.materials.Length; j++)
            {
                Wire.renderer.materials[j].shader = shader1;
            }

        }
        GameObject[] Organs_Wire = GameObject.FindGameObjectsWithTag("Organs");
        foreach (GameObject Wire in Organs_Wire)
        {
            for (int j = 0; j < Wire.renderer.materials.Length; j++)
            {
                Wire.renderer.materials[j].shader = shader1;
            }

        }
        GameObject[] Skeleton_Wire = GameObject.FindGameObjectsWithTag("Skeleton");
        foreach (GameObject Wire in Skeleton_Wire)
        {
            for (int j = 0; j < Wire.renderer.materials.Length; j++)
            {
                Wire.renderer.materials[j].shader = shader1;
            }

        }
        CurrentTweenPartNum = 0;
        
    }


    public void TweenStart()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
        // When the cursor reaches the count, only the cursor rewinds; all parts stay active and
        // part 0 restarts, so the sequence loops after the last part hands off.
        if (CurrentTweenPartNum == TweenPartNum)
        {
            CurrentTweenPartNum = 0;
        }
        if (CurrentTweenPartNum < TweenPartNum)
        {
            // Parts are taken by child index here, not by name.
            TweenObject = transform.GetChild(CurrentTweenPartNum).gameObject;


            // The part itself must carry InnerEffect. It is reset before its children start and
            // tweened after them; each child is reset before its own tween.
            TweenObject.GetComponent<InnerEffect>().ResetTween();
            if (TweenObject.transform.childCount != 0)
            {
                for (int i = 0; i < TweenObject.transform.childCount; i++)
                {
                    TweenObject.transform.GetChild(i).GetComponent<InnerEffect>().ResetTween();
                    TweenObject.transform.GetChild(i).GetComponent<InnerEffect>().tween();
                }
            }
            TweenObject.GetComponent<InnerEffect>().tween();
            Debug.Log(TweenObject.name);
        }
    }

    void OnGUI()
    {
    }
}

/// <summary>
/// Builds the same padded path as WaypointsPart, but its chain never stops: after the last entry it
/// starts again from path[0].
/// </summary>
public class testTween : MonoBehaviour
{
	public Transform TrailLine;
	public Transform[] path;
	public int currentWaypoint;
	public float speed;
	public bool TweenOn = false;

	public void Start()
	{
		if( TrailLine )
		{
			path = new Transform[TrailLine.childCount+4];
			path[0] = TrailLine.GetChild(0);
			path[1] = TrailLine.GetChild(0);

			for(var i = 0; i < TrailLine.childCount; i++){
				path[i+2] = TrailLine.GetChild(i);
			}
			
			path[TrailLine.childCount+2] = TrailLine.GetChild(TrailLine.childCount-1);
			path[TrailLine.childCount+3] = TrailLine.GetChild(TrailLine.childCount-1);
		}
		transform.position = path[0].transform.position;
		transform.eulerAngles = new Vector3(0, 0, 0);
		currentWaypoint = 0;
	}
		
	public void tween()
	{
		// Past the end, the index resets to 0 with the trail off, so the jump back to path[0]
		// leaves no line. The restart waits 1 s, and the trail resumes with the move to path[2].
		if (currentWaypoint > path.Length-1) 
		{      
			gameObject.GetComponent<TrailRenderer>().enabled = false;
			currentWaypoint = 0;
		}
		
		if (currentWaypoint == 0) 
		{
			iTween.MoveTo(gameObject, iTween.Hash("position",path[currentWaypoint],"axis","xyz","time",speed,"delay",1.0,"easetype","linear","oncomplete","tween","looktime",0.4));
		}
		
		if (currentWaypoint > 0) 
		{
			iTween.MoveTo(gameObject, iTween.Hash("position",path[currentWaypoint],"axis","xyz","time",speed,"easetype","linear","oncomplete","tween","looktime",0.4));
		}
		
		if (currentWaypoint == 2)
		{
			gameObject.GetComponent<TrailRenderer>().enabled = true;
		}

		currentWaypoint ++;
		
	}
}

/// <summary>
/// Exposes an array of WayPointSpot333 entries for editing in the inspector; Start and Update do
/// nothing.
/// </summary>
public class testaaa : MonoBehaviour
{
    public WayPointSpot333[] WPspot;

    void Start()
    {
    }
    void Update()
    {
    }
}
/// <summary>
/// Serializable lets Unity save these plain classes and show them as nested fields of a component,
/// as in the WPspot array above.
/// </summary>
[System.Serializable]
public class AllTwinkleParts333
{
    public GameObject[] TwinkleParts;
    public float WaitTime;
}
[System.Serializable]
public class StartFadeParts333
{
    public GameObject[] StartFadePart;
    public float[] Alphavariable;
}
[System.Serializable]
public class WayPointSpot333
{
    public GameObject[] TwinkleParts;
    public float WaitTime;
	public float sibalsibal;
	public float niminimi;	
    public int WayPointSpotNo;
    public string TextNo;

    public bool FadeCheck;
}
