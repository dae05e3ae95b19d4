// Stand-in for FingerGestures' gesture data (a touch-input library for Unity): what the host sends
// with OnDrag, OnTwoFingerDrag, OnPinch and OnTap. Written from the scripts' calls; not FingerGestures.
using UnityEngine;

public class DragGesture
{
    public Vector2 Position, DeltaMove;
}

public class PinchGesture
{
    public float Delta;
}

public class TapGesture { }
