/*
 * On drag, recalculates the bounds of a draggable camera's root and logs their height with that
 * camera's y position.
 */
using UnityEngine;

public class CameraScrollBar : MonoBehaviour {
	
	public Camera mCam;
	Bounds mBounds;

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// Converts the camera's viewport rect to world corners, then asks NGUIMath for the offset that
	/// keeps mBounds within them.
	/// </summary>
	Vector3 CalculateConstrainOffset ()
	{
		Vector3 min = new Vector3(mCam.rect.xMin * Screen.width, mCam.rect.yMin * Screen.height, 0f);
		Vector3 max = new Vector3(mCam.rect.xMax * Screen.width, mCam.rect.yMax * Screen.height, 0f);
		min = mCam.ScreenToWorldPoint(min);
		max = mCam.ScreenToWorldPoint(max);

		Vector2 minRect = new Vector2(mBounds.min.x, mBounds.min.y);
		Vector2 maxRect = new Vector2(mBounds.max.x, mBounds.max.y);
		return NGUIMath.ConstrainRect(minRect, maxRect, min, max);
	}

	private void OnDrag()
	{
	    // Needs at least five cameras, and the fifth must carry a UIDraggableCamera.
	    mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(Camera.allCameras[4].GetComponent<UIDraggableCamera>().rootForBounds);
	    Debug.Log(mBounds.size.y + " : " + Camera.allCameras[4].transform.position.y);   
	}
}
