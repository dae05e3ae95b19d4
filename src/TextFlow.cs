/*
 * Reveals a text line by widening its Red label each frame until it passes the Black label, then
 * starts the line chained through TextPart2, so the lines play in sequence. The first sentence
 * sets the scroll camera's start position and, past a line threshold, drags the camera down to
 * follow. Static fields share the current text object, the scroll base and the last line numbers
 * across all lines.
 */
using UnityEngine;
using System.Collections;

public class TextFlow : MonoBehaviour {

	public int FlowSpeed	= 40;

	private UILabel black;
	private UILabel red;
	
	public GameObject MasterTextPart;
	public GameObject TextPart2;
	public GameObject[] RightObjs;
	public GameObject[] LeftObjs;
	
	public static GameObject[] tempObjs;
	
	public int LineNumber;
	public bool FirstSentence;
	
	private GameObject CamObj;
	
	public static int CurrentTextNo;
	public static GameObject CurrentTextObj;
	public static float ScrollPosY	= -146.1f;
	public static float DefaultScrollPosY;

	private string NextLine;
	private string PreLine;
	
	public static float ConLineNum, OriLineNum;
    private float posY;

	void OnEnable(){
		if(!MasterTextPart)
			MasterTextPart	= gameObject;
		// The object needs a UIDragCamera with a draggable camera set.
		CamObj	= GetComponent<UIDragCamera>().draggableCamera.gameObject;
	}

	public void TextFlowEffect(){
		
		// A LineNumber of 0 starts a new passage, so any flow or drag coroutines still running on
		// this component are stopped.
		if(LineNumber == 0)
			StopAllCoroutines();
		
		CurrentTextObj	= MasterTextPart;

		StartCoroutine(IncreaseDimensionsWidth(gameObject));
		LastLineNumCheck();

		if(FirstSentence == true){
			if(LineNumber == 0){
				if(PopupControl.FullSize == false){
					CamObj.transform.localPosition	= new Vector3(CamObj.transform.localPosition.x, ScrollPosY, CamObj.transform.localPosition.z);
				}
				else if(PopupControl.FullSize	== true){
					CamObj.transform.localPosition	= new Vector3(CamObj.transform.localPosition.x, ScrollPosY - 256, CamObj.transform.localPosition.z);
				}
			}

			if(PopupControl.FullSize == false && LineNumber >= 7){
				// With the default ScrollPosY of -146.1 and a LineNumber of 7, the target is
				// -146.1 - 336 + 192 = -290.1.
				float TargetPosY	= ScrollPosY - 48 * LineNumber + 192f;
				StartCoroutine(AutoDrag(TargetPosY));
			}
			else if(PopupControl.FullSize == true && LineNumber >= 18){
				float TargetPosY	= ScrollPosY - 48 * LineNumber + PopupControl._fullPosY - 288;
				StartCoroutine(AutoDrag(TargetPosY));
			}
		}
	}

	public void LastLineNumCheck(){
		if(transform.parent.parent.name == "Origin"){
			string LineName	= transform.parent.name;
			// Characters 4 and 5 of the parent's name hold the line number, so a shorter name
			// throws.
			OriLineNum	= float.Parse(LineName.Substring(4,2));
			if(LineName.Substring(4, 1) == "0")
				OriLineNum	= float.Parse(LineName.Substring(5,1));
		}
		else if(transform.parent.parent.name != "Origin"){
			string LineName	= transform.parent.name;
			ConLineNum	= float.Parse(LineName.Substring(4,2));
			if(LineName.Substring(4, 1) == "0")
				ConLineNum	= float.Parse(LineName.Substring(5,1));
		}
	}

	public void RedTextReset(){
		GameObject[] RedTexts	= GameObject.FindGameObjectsWithTag("Red_Text");
		foreach(GameObject RedText in RedTexts){
			RedText.GetComponent<UILabel>().width	= 0;
		}
	}

	/// <summary>
	/// Moves the camera down by 2 each frame and reschedules itself until the camera is at or below
	/// TargetPosY; while DoNotScroll is set, it waits without moving.
	/// </summary>
	IEnumerator AutoDrag(float TargetPosY){
		if(PopupControl.DoNotScroll == false){
			posY = CamObj.transform.localPosition.y - 2f;
			CamObj.transform.localPosition = new Vector3(CamObj.transform.localPosition.x, posY, CamObj.transform.localPosition.z);
		}
		yield return null;

		if(CamObj.transform.localPosition.y > TargetPosY)
			StartCoroutine(AutoDrag(TargetPosY));
	}

	/// <summary>
	/// With FlowSpeed 40 and a Black label 200 wide, Red grows from zero to 40, 80 and on to 240,
	/// stopping after six frames; then TextPart2's flow begins.
	/// </summary>
	IEnumerator IncreaseDimensionsWidth(GameObject TextObj){
		TextFlow tFlow	= TextObj.GetComponent<TextFlow>();
		black	= TextObj.transform.FindChild("Black").GetComponent<UILabel>();
		red		= TextObj.transform.FindChild("Red").GetComponent<UILabel>();
		red.width += FlowSpeed;

		yield return null;

		if(red.width <= black.width)
			StartCoroutine(IncreaseDimensionsWidth(TextObj));
		else if(red.width >= black.width){
			if(tFlow.TextPart2)
				tFlow.TextPart2.GetComponent<TextFlow>().TextFlowEffect();
		}
			
	}

	IEnumerator IncreaseSubDimensionsWidth(){
		TextPart2.transform.FindChild("Red").GetComponent<UILabel>().width	+= 30;
		yield return null;

		if(TextPart2.transform.FindChild("Red").GetComponent<UILabel>().width < TextPart2.transform.FindChild("Black").GetComponent<UILabel>().width)
			StartCoroutine(IncreaseSubDimensionsWidth());
	}
}
