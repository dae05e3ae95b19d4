/*
 * Picks a layout from the exact screen width in Awake. It moves this object, optionally rescales
 * it, and writes shared statics read by PopupControl and TextFlow, plus the end height of the
 * Panel tween. The width groups do not overlap, so at most one applies. Any other width leaves the
 * position and the statics unchanged, so TextFlow.ScrollPosY keeps its default.
 */
using UnityEngine;

public class ScreenPositionSet : MonoBehaviour {
	
	public float X_GalS3, Y_GalS3, scalX_s3, scalY_s3;
	public float X_5to8, Y_5to8, scalX_5to8, scalY_5to8;
	public float X_3to5, Y_3to5, scalX_3to5, scalY_3to5;
	public float X_iphone4, Y_iphone4, scalX_iphone4, scalY_iphone4;
	
	public GameObject Panel;

	void Awake(){
        if (Screen.width == 540 || Screen.width == 720 || Screen.width == 1080 || Screen.width == 1440)
        {
            transform.localPosition     = new Vector3(X_GalS3, Y_GalS3, 0);
            // A zero X scale means no scale was configured; the z scale is kept either way.
            if (scalX_s3 != 0)
                transform.localScale        = new Vector3(scalX_s3, scalY_s3, transform.localScale.z);
            PopupControl.BrDefaultValue = -1344f;
            TextFlow.ScrollPosY         = -306.5f;
            if (Panel)
                Panel.GetComponent<TweenPosition>().to.y = -550;
        }
        // For example, a width of 1200 lands here, giving ScrollPosY -243 and a panel target of
        // -500.
        if (Screen.width == 800 || Screen.width == 1200 || Screen.width == 1600)
        {
            transform.localPosition     = new Vector3(X_5to8, Y_5to8, 0);
            if (scalX_5to8 != 0)
                transform.localScale        = new Vector3(scalX_5to8, scalY_5to8, transform.localScale.z);
            PopupControl.BrDefaultValue = -1216f;
            TextFlow.ScrollPosY         = -243f;
            if (Panel)
                Panel.GetComponent<TweenPosition>().to.y = -500;
        }
        if (Screen.width == 480 || Screen.width == 768 || Screen.width == 600)
        {
            transform.localPosition     = new Vector3(X_3to5, Y_3to5, 0);
            if (scalX_3to5 != 0)
                transform.localScale        = new Vector3(scalX_3to5, scalY_3to5, transform.localScale.z);
            PopupControl.BrDefaultValue = -1243f;
            TextFlow.ScrollPosY         = -254.7f;
            if (Panel)
                Panel.GetComponent<TweenPosition>().to.y = -510;
        }

        // FullWindow still gets its layout before hiding itself, so it is already positioned when
        // it is shown later.
        if (transform.name == "FullWindow")
            gameObject.SetActive(false);
	}

}
