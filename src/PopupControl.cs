/*
 * Resizes a text popup between a compact and a full height, moving its bottom-right anchors and
 * scrolling the content and origin cameras to match. OnEnable copies the inspector cameras into
 * static fields, so PopupSizeSet uses whichever instance was enabled last. FullSize is also
 * static, so all instances share one toggle, and each call to PopupSizeSet flips it.
 */
using UnityEngine;

public class PopupControl : MonoBehaviour {

	public float SmallPositonY;
	public float FullPostionY;
	/// <summary>
	/// Set from FullPostionY only in Awake.
	/// </summary>
	public static float _fullPosY;
	
	public float NormalKorPostionY;
	public float NormalEngPostionY;
	public float ExpertKorPostionY;
	public float ExpertEngPostionY;
	
	public GameObject Tl;
	public GameObject TlOrigin;
	public GameObject Br;
	public GameObject BrOrigin;
	public static float BrDefaultValue = -1023.969f;
	public static bool FullSize;
	
	GameObject TextPanel;
	GameObject OriginPanel;
	
	/// <summary>
	/// Set true only when expanding a popup of under 19 lines, and false whenever it shrinks.
	/// </summary>
	public static bool DoNotScroll;


	
	public static Camera ContentCamera;
	public static Camera OriginCamera;
	
	public Camera ContentCam;
	public Camera OriginCam;
	
	public GameObject BtnImg;
	
	float CurrentLine;
	/// <summary>
	/// Lines shown at compact height; only lines beyond this count add height.
	/// </summary>
	float linelength = 7;
	
	void OnEnable(){
		ContentCamera = ContentCam;
		OriginCamera = OriginCam;
	}
	
	void Awake(){
		// Until PopupSizeSet runs, the full position is the expert-English value.
		FullPostionY = ExpertEngPostionY;
		_fullPosY = FullPostionY;
	}
	
	/// <summary>
	/// Toggles between compact and full height. Drag bounds follow whichever panel has more lines
	/// so both cameras scroll the same range; with equal counts the origin panel's are taken.
	/// </summary>
	public void PopupSizeSet(){
		
		TextPanel = GameObject.FindWithTag("TextContent");
		OriginPanel = GameObject.FindWithTag("OriginTextPanel");
		
		// Line counts are the child counts of the TextContent panel's child named from
		// L_SideMenu.TextLevel and ContentLanguage, and of the OriginTextPanel's Origin child.
		// Both tagged objects must be active for FindWithTag to return them.
		if(TextPanel.transform.FindChild(L_SideMenu.TextLevel+ "_" + L_SideMenu.ContentLanguage).childCount > OriginPanel.transform.FindChild("Origin").childCount){
			CurrentLine = TextPanel.transform.FindChild(L_SideMenu.TextLevel+ "_" + L_SideMenu.ContentLanguage).childCount;
			ContentCamera.GetComponent<UIDraggableCamera>().rootForBounds = ContentCamera.transform.parent;
			OriginCamera.GetComponent<UIDraggableCamera>().rootForBounds = ContentCamera.transform.parent;
		}else if(TextPanel.transform.FindChild(L_SideMenu.TextLevel+ "_" + L_SideMenu.ContentLanguage).childCount <= OriginPanel.transform.FindChild("Origin").childCount){
			CurrentLine = OriginPanel.transform.FindChild("Origin").childCount;
			ContentCamera.GetComponent<UIDraggableCamera>().rootForBounds = OriginCamera.transform.parent;
			OriginCamera.GetComponent<UIDraggableCamera>().rootForBounds = OriginCamera.transform.parent;
		}
		
		
		// Each line past the seventh adds 48 units. Example: 12 lines give 48 × 5 = 240, and fewer
		// than 7 lines give a negative offset.
		FullPostionY = 48*(CurrentLine -linelength);
		
		// From 19 lines on, the offset is capped at 512 instead of the 576 that 48 × 12 would
		// give, and the line count is clamped for the scroll check below.
		if(CurrentLine >= 19){
			CurrentLine = 19;
			FullPostionY = 512;
		}

		if(FullSize == false){
			BtnImg.GetComponent<UISprite>().spriteName = "Size_small";
			GetComponent<TweenPosition>().from = new Vector3(0f, FullPostionY, 0f);
			// Br is computed from BrOrigin's old y before BrOrigin itself moves, so both end up
			// FullPostionY below where BrOrigin was.
			Br.transform.localPosition = new Vector3(Br.transform.localPosition.x, BrOrigin.transform.localPosition.y - FullPostionY, Br.transform.localPosition.z);
			BrOrigin.transform.localPosition = new Vector3(BrOrigin.transform.localPosition.x, BrOrigin.transform.localPosition.y - FullPostionY, BrOrigin.transform.localPosition.z);
			
			
			if(CurrentLine < 19){
				DoNotScroll = true;
				OriginCamera.GetComponent<UIDraggableCamera>().Drag(new Vector2(0f, 1f));
				ContentCamera.GetComponent<UIDraggableCamera>().Drag(new Vector2(0f, 1f));
			}else if(CurrentLine >= 19){
				// Long text moves both cameras down by half the offset, which is 256 units when
				// capped.
				OriginCamera.transform.localPosition = new Vector3(OriginCamera.transform.localPosition.x, OriginCamera.transform.localPosition.y-FullPostionY*0.5f, OriginCamera.transform.localPosition.z);
				ContentCamera.transform.localPosition = new Vector3(ContentCamera.transform.localPosition.x, ContentCamera.transform.localPosition.y-FullPostionY*0.5f, ContentCamera.transform.localPosition.z);
			}
			
			transform.localPosition = new Vector3(0f, FullPostionY, 0f);
			FullSize = true;
		}else if(FullSize == true){
			BtnImg.GetComponent<UISprite>().spriteName = "Size_full";
			GetComponent<TweenPosition>().from = new Vector3(0f, SmallPositonY, 0f);
			Br.transform.localPosition = new Vector3(Br.transform.localPosition.x, BrDefaultValue, Br.transform.localPosition.z);
			BrOrigin.transform.localPosition = new Vector3(BrOrigin.transform.localPosition.x, BrDefaultValue, BrOrigin.transform.localPosition.z);
			
			DoNotScroll = false;
			// The cameras return to a position set by TextFlow.OriLineNum. Example: 5 gives -146.1
			// - 48 × 3 = -290.1.
			OriginCamera.transform.localPosition = new Vector3(OriginCamera.transform.localPosition.x, -146.1f - 48*(TextFlow.OriLineNum-2), OriginCamera.transform.localPosition.z);
			ContentCamera.transform.localPosition = new Vector3(ContentCamera.transform.localPosition.x, -146.1f - 48*(TextFlow.OriLineNum-2), ContentCamera.transform.localPosition.z);
			
			// The popup is only pulled down to the compact height, never raised to it.
			if(transform.localPosition.y > SmallPositonY){
				transform.localPosition = new Vector3(0f, SmallPositonY, 0f);
			}
			
			FullSize = false;
		}
	}
}
