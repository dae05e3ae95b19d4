/*
 * Handles the side-menu buttons, each through a child named Background whose sprite shows its
 * state. Most methods flip a bool field and swap that sprite; others pause tweens, show the ruler
 * or swap shaders on three model parts. The static fields hold the chosen language and text level
 * for all instances, and TextSet uses them to pick which text to show. Language and level changes
 * also re-mark lines already passed, when the multi-tap window is inactive.
 */
using UnityEngine;

public class L_SideMenu : MonoBehaviour {
	
	/// <summary>
	/// Each Check field holds one button's toggle state, so the next call to its method takes the
	/// opposite branch.
	/// </summary>
	public bool TouchLimitCheck = false;
	public bool LevelChangeCheck = false;
	public bool LanguageCheck = false;
	public bool RullerCheck = false;
	public bool PauseCheck = false;
	public bool DownCheck = false;
	public bool TransparencyCheck = false;
	
	public GameObject NameTag1;
	public GameObject NameTag2;
	public GameObject NameTag3;
	public GameObject Ruller;
	public GameObject[] R_SubTabs;
	public GameObject PauseBtn;   
	public GameObject SizeBtn;
	public GameObject MultiTapWidow;
	public GameObject DrawMenu;
	public string SelectLanguage;	
	public GameObject AnotherLangBtn1;
	public GameObject AnotherLangBtn2;
	/// <summary>
	/// ContentLanguage can differ from LanguageSet, because choosing chn shows eng text content.
	/// </summary>
	public static string LanguageSet = "kor";
	public static string ContentLanguage = "kor";
	public static string TextLevel = "expert";
	
	GameObject PassedContents;
	
	public GameObject Head_L;
	public GameObject Torso_L;
	public GameObject LegArm_L;
	
	/// <summary>
	/// While the check is true, touch speed is 0 and the unlock sprite shows; the next call
	/// restores speed 1 and the lock sprite.
	/// </summary>
	public void TouchLimit(){
		if (!TouchLimitCheck) {
			TouchControl._LockSpeed = 0f;
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "unlock_1";
			TouchLimitCheck = true;
		} else if (TouchLimitCheck) {
			TouchControl._LockSpeed = 1f;
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "lock_1";
			TouchLimitCheck = false;
		}
	}
	
	public void DownBtnImgChange()
	{		
		if(!DownCheck){
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "down_on";
			DownCheck=true;
		}else if(DownCheck){
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "down_off";
			DownCheck=false;
		}
	}
	
	/// <summary>
	/// A false check switches to expert, so the first call on a fresh instance selects expert even
	/// though TextLevel already starts as expert.
	/// </summary>
	public void LevelChange(){
		if (!LevelChangeCheck) {
			TextLevel="expert";
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "text_expert";
			TextSet();
			LevelChangeCheck = true;
		} else if (LevelChangeCheck) {
			TextLevel="normal";
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "text_ordinary";
			TextSet();
			LevelChangeCheck = false;
		}

		if(!MultiTapWidow.activeInHierarchy){
			PassedTextSet();
		}
	}
	       
	
	/// <summary>
	/// Called on the chosen language button. Sprite names are split at underscores and rebuilt, so
	/// kor_off becomes kor_on here, while the other two buttons end in _off.
	/// </summary>
	public void NameTagSet()
	{
		string[] buttonname = gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName.Split ('_');
		gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = buttonname[0]+"_on";
		
		string[] buttonname2 = AnotherLangBtn1.GetComponent<UISprite>().spriteName.Split ('_');
		AnotherLangBtn1.GetComponent<UISprite>().spriteName = buttonname2[0]+"_off";
		
		string[] buttonname3 = AnotherLangBtn2.GetComponent<UISprite>().spriteName.Split ('_');
		AnotherLangBtn2.GetComponent<UISprite>().spriteName = buttonname3[0]+"_off";

		LanguageSet=SelectLanguage;		
		if(SelectLanguage=="chn"){
			ContentLanguage="eng";
		}else if(SelectLanguage!="chn"){
			ContentLanguage=SelectLanguage;
		}
				
		// Each sub tab's Grid child holds buttons whose on and off sprites get the language
		// suffix.
		foreach(GameObject R_SubTab in R_SubTabs)
		{
			SubTabLangSet(R_SubTab.transform.FindChild("Grid"));
		}
	
		GameObject[] RSideTitleImgs = GameObject.FindGameObjectsWithTag ("R_side_img");
		foreach (GameObject RSideTitleImg in RSideTitleImgs) {
			string[] RSideTitleImgname = RSideTitleImg.GetComponent<UISprite> ().spriteName.Split ('_');
			// Keeps the first three underscore pieces and replaces the rest with the language, so
			// a_b_c_kor becomes a_b_c_eng; names must have at least three pieces.
			RSideTitleImg.GetComponent<UISprite>().spriteName = RSideTitleImgname [0] + "_" + RSideTitleImgname [1] + "_" + RSideTitleImgname [2] +"_"+SelectLanguage;
		}

		GameObject[] x_btn_imgs = GameObject.FindGameObjectsWithTag ("MultiBtnImg");
		foreach (GameObject x_btn_img in x_btn_imgs) {
			string[] x_btn_imgname = x_btn_img.GetComponent<UISprite> ().spriteName.Split ('_');
			// Same rebuild with four kept pieces, for the multi-tap button images.
			x_btn_img.GetComponent<UISprite>().spriteName = x_btn_imgname [0] + "_" + x_btn_imgname [1] + "_" + x_btn_imgname [2] +"_"+x_btn_imgname [3] +"_"+SelectLanguage;
		}

		GameObject[] subtitle_imgs = GameObject.FindGameObjectsWithTag ("Subtitle");
		foreach (GameObject subtitle_img in subtitle_imgs) {
			string[] subtitle_imgname = subtitle_img.GetComponent<UISprite> ().spriteName.Split ('_');
			subtitle_img.GetComponent<UISprite>().spriteName = subtitle_imgname [0] + "_" + subtitle_imgname [1] + "_" + subtitle_imgname [2] +"_"+SelectLanguage;
		}
		
		TextSet();
		// Only the first name tag is shown after a language change.
		NameTag1.SetActive(true);
		NameTag2.SetActive(false);
		NameTag3.SetActive(false);

		if(!MultiTapWidow.activeInHierarchy){
			PassedTextSet();
		}
	}
	
	/// <summary>
	/// Does nothing if no object is tagged TextContent. Otherwise it hides all of that object's
	/// children and shows the one named level_language, for example expert_kor. It then moves the
	/// pause button to the size button's x position and hides the size button.
	/// </summary>
	public void TextSet(){
	       
		GameObject TextObj = GameObject.FindGameObjectWithTag("TextContent");
		GameObject TextPanelOrigin = GameObject.FindGameObjectWithTag("OriginTextPanel");
		if(!TextObj){
			return;
		}
		
		for(int i=0;i<TextObj.transform.childCount;i++){
			TextObj.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		TextObj.transform.FindChild(TextLevel+"_"+ContentLanguage).gameObject.SetActive(true);

		PauseBtn.transform.localPosition =new Vector3(SizeBtn.transform.localPosition.x,PauseBtn.transform.localPosition.y,PauseBtn.transform.localPosition.z);
		SizeBtn.SetActive(false);
	}
	
	void SubTabLangSet(Transform R_SubTab)
	{
		for (int i = 0; i < R_SubTab.childCount; i++) {
			string[] subtap_offname = R_SubTab.GetChild (i).FindChild ("off").GetComponent<UISprite> ().spriteName.Split ('_');
			R_SubTab.GetChild (i).FindChild ("off").GetComponent<UISprite> ().spriteName = subtap_offname [0] + "_" + subtap_offname [1] + "_" + subtap_offname[2] + "_" + SelectLanguage;
			
			string[] subtap_onname = R_SubTab.GetChild (i).FindChild ("on").GetComponent<UISprite> ().spriteName.Split ('_');
			R_SubTab.GetChild (i).FindChild ("on").GetComponent<UISprite> ().spriteName = subtap_onname [0] + "_" + subtap_onname [1] + "_" + subtap_onname[2] + "_" + SelectLanguage;
		}
	}
	
	/// <summary>
	/// Reads the current text object's name as underscore pieces with a number fourth. For
	/// a_b_text_3 it marks a_b_text_1 through a_b_text_3 as passed and skips names it cannot find.
	/// </summary>
	public void PassedTextSet(){

		if(!TextFlow.CurrentTextObj){
			return;
		}
		
		string[] CurrentTexts = TextFlow.CurrentTextObj.name.Split ('_');
		int LastNum = int.Parse(CurrentTexts [3]);

		for (int i=0; i<LastNum; i++) {
			PassedContents = GameObject.Find(CurrentTexts[0] + "_" + CurrentTexts[1] + "_text_" + (i+1).ToString());
			if(PassedContents){
				PassedTextRedSet(PassedContents);
			}
		}
		
		// Uses the object looked up for the final index, which is the current line.
		PassedContents.GetComponent<TextFlow>().LastLineNumCheck();
	}
	
	/// <summary>
	/// Marks a line as read by giving the Red label the Black label's width. It then follows
	/// TextPart2, so a line split over several objects is marked in full.
	/// </summary>
	public void PassedTextRedSet(GameObject TextBtn)
	{		
		TextBtn.transform.FindChild("Red").GetComponent<UILabel>().width = TextBtn.transform.FindChild("Black").GetComponent<UILabel>().width;
		if(TextBtn.GetComponent<TextFlow>().TextPart2){
			PassedTextRedSet(TextBtn.GetComponent<TextFlow>().TextPart2);
		}
	}
	
	public void RullerSet(){
		if (!RullerCheck) {
			Ruller.SetActive(true);
			RullerCheck = true;
		} else if (RullerCheck) {
			Ruller.SetActive(false);
			RullerCheck = false;
		}
	}
	
	/// <summary>
	/// Pauses or resumes all iTween tweens, with the sprite showing the paused state.
	/// </summary>
	public void PasueFlow(){
		if(!PauseCheck){
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "pause_on";
			iTween.Pause();
			PauseCheck =true;
		}else if(PauseCheck){
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "pause_off";
			iTween.Resume();
			PauseCheck = false;
		}
	}

	/// <summary>
	/// Only pauses; a call while already paused does nothing, and resuming goes through PasueFlow.
	/// </summary>
	public void PasueFlowText(){
		if(!PauseCheck){
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "pause_on";
			iTween.Pause();
			PauseCheck =true;
		}
	}
	
	/// <summary>
	/// Switches fixed material indices between Transparent/Diffuse and the opaque shaders, so
	/// Head_L needs five materials, Torso_L two and LegArm_L one.
	/// </summary>
	public void transparency()
	{
		if (!TransparencyCheck) {
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "transparency_on";

			Head_L.renderer.materials[0].shader=Shader.Find("Transparent/Diffuse");
		    Head_L.renderer.materials[1].shader=Shader.Find("Transparent/Diffuse");
			Head_L.renderer.materials[2].shader=Shader.Find("Transparent/Diffuse");
			Head_L.renderer.materials[3].shader=Shader.Find("Transparent/Diffuse");
			Head_L.renderer.materials[4].shader=Shader.Find("Transparent/Diffuse");

			Torso_L.renderer.materials[0].shader=Shader.Find("Transparent/Diffuse");
			Torso_L.renderer.materials[1].shader=Shader.Find("Transparent/Diffuse");

			LegArm_L.renderer.materials[0].shader=Shader.Find("Transparent/Diffuse");

			TransparencyCheck=true;
		} else if (TransparencyCheck) {
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "transparency_off";

			Head_L.renderer.materials[0].shader=Shader.Find("Custom/2SideBumpMap");
			Head_L.renderer.materials[1].shader=Shader.Find("Diffuse");
			Head_L.renderer.materials[2].shader=Shader.Find("Diffuse");
			Head_L.renderer.materials[3].shader=Shader.Find("Custom/2SideBumpMap");
			Head_L.renderer.materials[4].shader=Shader.Find("Custom/2SideBumpMap");
			// Color32 alpha 90 is about 0.35 on the material's 0 to 1 scale.
			Head_L.renderer.materials[4].color=new Color32(0, 0, 0, 90);

			Torso_L.renderer.materials[0].shader=Shader.Find("Custom/2SideBumpMap");
			Torso_L.renderer.materials[1].shader=Shader.Find("Custom/2SideBumpMap");

			LegArm_L.renderer.materials[0].shader=Shader.Find("Custom/2SideBumpMap");    

			TransparencyCheck=false;
		}
	}



}
