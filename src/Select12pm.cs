/*
 * Set12pm switches the shown meridian set. It hides every active object tagged 12pm, 12dm, 8ex,
 * TextContent or OriginTextPanel and clears the highlights left by the previous call. It then
 * shows this instance's line, points, popups and the text for the current level and language, and
 * resets the pause and popup controls. The statics PreNonePoints, ActivePoint1 and ActivePoint2
 * hold what the last call showed, so each call undoes the previous one whichever instance made it.
 * Subtitle1, Subtitle2, DrawLineObj, PauseBtn and SizeBtn have no null checks and must be
 * assigned.
 */
using UnityEngine;

public class Select12pm : MonoBehaviour { // 담당경혈 생성
	
	public GameObject line, point, ExPoint;
	public GameObject[]	NonePoints;
	/// <summary>
	/// Set12pm stores here the last NonePoints it made solid, so the next call can turn them back
	/// into triggers.
	/// </summary>
	public static GameObject[] PreNonePoints;
	public GameObject	TextContent, OriginContent, TweenObj;
	public bool Active12MM;
	
	public GameObject ContentPopup, ContentUI, OriginContentUI;

	public GameObject Subtitle1, Subtitle2;

	public GameObject PauseBtn;
	public GameObject SizeBtn;
	public GameObject UpBtn;

	public string SubtitleName;
	
	public static GameObject SelectedText;		// 선택된 경혈정보  타이틀

    private GameObject[] ContentPopupFrames;

    public GameObject DrawLineObj;					// 연결선 오브젝트

    /// <summary>
    /// These hold the point and ExPoint of the last Set12pm call; the next call blacks out their
    /// grandchildren's rims.
    /// </summary>
    public static GameObject ActivePoint1, ActivePoint2;
	
	void OnEnable(){
	}
	
	void OnDisable(){
	}
	
	public void Set12pm(){
		GameObject[] Meridians	= GameObject.FindGameObjectsWithTag("12pm");
		foreach(GameObject Meridian in Meridians){
			Meridian.SetActive(false);
		}
		GameObject[] Meridians2	= GameObject.FindGameObjectsWithTag("12dm");
		foreach(GameObject Meridian2 in Meridians2){
			Meridian2.SetActive(false);
		}
		GameObject[] Ex_Meridians	= GameObject.FindGameObjectsWithTag("8ex");
		foreach(GameObject Ex_Meridian in Ex_Meridians){
			Ex_Meridian.SetActive(false);
		}

		GameObject[] objs	= GameObject.FindGameObjectsWithTag("TextContent");
		foreach(GameObject obj in objs){
			obj.SetActive(false);
		}
		
		GameObject[] oriTexts	= GameObject.FindGameObjectsWithTag("OriginTextPanel");
		foreach(GameObject oriText in oriTexts){
			oriText.SetActive(false);
		}
		
		// The previous NonePoints go back to triggers first, then this instance's are made solid;
		// if both are the same array, it ends solid.
		if(PreNonePoints != null){
			foreach(GameObject Non in PreNonePoints ){
				Non.collider.isTrigger	= true;
			}
		}
		
		DrawLineObj.SetActive(false);
		GameObject[] Points	= GameObject.FindGameObjectsWithTag("Point");
		foreach(GameObject Point in Points){
			Point.renderer.materials[0].SetColor("_RimColor", Color.black);
			// Once untagged, these points are no longer found by later searches for the Point tag.
			Point.tag	= "Untagged";
		}
		
		if(ActivePoint1){
			for(int i = 0; i < ActivePoint1.transform.childCount; i++){
				for(int k = 0; k < ActivePoint1.transform.GetChild(i).childCount; k++){
					ActivePoint1.transform.GetChild(i).GetChild(k).renderer.materials[0].SetColor("_RimColor", Color.black);
				}
			}
		}
		
		if(ActivePoint2){
			for(int i = 0; i < ActivePoint2.transform.childCount; i++){
				for(int k = 0; k < ActivePoint2.transform.GetChild(i).childCount; k++){
					ActivePoint2.transform.GetChild(i).GetChild(k).renderer.materials[0].SetColor("_RimColor", Color.black);
				}
			}
			// Only the extra point is hidden; ActivePoint1 stays active with its rim reset.
			ActivePoint2.SetActive(false);
		}
		
		if(ContentPopup)
        {
            ContentPopup.SetActive(true);
		}
		
		if(ContentUI)
			ContentUI.SetActive(true);

		if(OriginContentUI)
			OriginContentUI.SetActive(true);
		
		Subtitle1.GetComponent<UISprite>().spriteName	= "title1" + SubtitleName + L_SideMenu.LanguageSet;
		Subtitle2.GetComponent<UISprite>().spriteName	= "title2" + SubtitleName + L_SideMenu.LanguageSet;
		
		if(line)
			line.SetActive(true);

		if(point){
			point.SetActive(true);
			ActivePoint1	= point;
		}
		
		if(ExPoint){
			ExPoint.SetActive(true);
			ActivePoint2	= ExPoint;
		}

		if(NonePoints != null){
			foreach(GameObject Non in NonePoints ){
				Non.collider.isTrigger	= false;
			}
			PreNonePoints	= NonePoints;
		}
		
		if(TextContent){
			TextContent.SetActive(true);
			// Every level and language child is hidden first, so only the one picked below is
			// shown.
			for(int i = 0; i < TextContent.transform.childCount; i++){
				TextContent.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		// The child is named level underscore language, for example "expert_kor", and must exist or
		// this throws.
		if(TextContent)
			TextContent.transform.FindChild(L_SideMenu.TextLevel + "_" + L_SideMenu.ContentLanguage).gameObject.SetActive(true);
		
		if(OriginContent)
			OriginContent.SetActive(true);
		
		// The pause button takes the size button's x position, filling the slot that the hidden
		// size button leaves.
		PauseBtn.transform.localPosition		= new Vector3(SizeBtn.transform.localPosition.x, PauseBtn.transform.localPosition.y, PauseBtn.transform.localPosition.z);
		SizeBtn.SetActive(false);
		PauseBtn.GetComponent<L_SideMenu>().PauseCheck	= false;
		PauseBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName	= "pause_off";
		
		// FullSize is set so that PopupSizeSet always turns the popup to compact, and both cameras
		// are dragged by zero to reset their scroll.
		PopupControl.FullSize	= true;
		if(ContentPopup)
			ContentPopup.GetComponent<PopupControl>().PopupSizeSet();
		
		PopupControl.OriginCamera.GetComponent<UIDraggableCamera>().Drag(new Vector2(0, 0));
		PopupControl.ContentCamera.GetComponent<UIDraggableCamera>().Drag(new Vector2(0, 0));	
	}
	
	public void BtnPanelOn(){
		point.SetActive(true);
	}
	
	public void BtnPanelOff(){
		point.SetActive(false);
	}
}
