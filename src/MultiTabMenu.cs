/*
 * Drives a menu of toggle buttons drawn with UISprite. Each button keeps its selected state in
 * SelectedCheck and renames its sprites between on and off forms. Single buttons show or hide
 * their ActiveMeridians object, and group buttons push their state down to the buttons in
 * SelectMeridians. Title and select-all buttons are recomputed from the states of other buttons.
 * Sprite names are rebuilt from the first three underscore-separated parts of the current "name"
 * sprite, so every such name needs at least three parts.
 */
using UnityEngine;

public class MultiTabMenu : MonoBehaviour {
	
	/// <summary>
	/// Other instances of this component read and write this field directly, so a button's state
	/// can change without any of its own methods running.
	/// </summary>
	public bool SelectedCheck;
	
	public GameObject ActiveMeridians;
	
	public GameObject TitleBtn;
	
	public GameObject[] MeridianGroups;
	
	public GameObject SelectAllBtn;
	
	/// <summary>
	/// When set, OnEnable derives this button's state from the buttons in SelectMeridians rather
	/// than from the stored value alone.
	/// </summary>
	public bool TitleBtnCheck;
	
	public GameObject[] SelectMeridians;
	
	public GameObject ArrowUp;
	
	public GameObject Subtitle;

	void OnEnable(){
		// Objects named Down or Up skip all sprite syncing, so they need no name or Background
		// children.
		if(transform.name == "Down" || transform.name == "Up"){
			return;
		}
		
		// Example: a name sprite "p0_p1_p2_off_L" splits into five parts, and the first three
		// rebuild "p0_p1_p2_on" for the background and "p0_p1_p2_on_" plus L_SideMenu.LanguageSet
		// for the label.
		string[] ActiveName = transform.FindChild("name").GetComponent<UISprite>().spriteName.Split ('_');
		// On enable the stored flag is rebuilt from whether ActiveMeridians is visible in the
		// hierarchy, so a target hidden only by an inactive parent counts as off.
		if(ActiveMeridians != null){	
			if(ActiveMeridians.activeInHierarchy){
				transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_on";
				transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_on_" + L_SideMenu.LanguageSet;
				SelectedCheck = true;
			}else if(!ActiveMeridians.activeInHierarchy){
				transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "M_back_off";
				transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_off_" + L_SideMenu.LanguageSet;
				SelectedCheck = false;
			}		
		}
		
		
		if(TitleBtnCheck){
			// BtnReCheck can only clear SelectedCheck. A title enabled as off stays off, and one
			// enabled as on stays on only while every button in SelectMeridians is selected.
			BtnReCheck();
			if(SelectedCheck){
				transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_on";
				transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_on_" + L_SideMenu.LanguageSet;
			}else if(!SelectedCheck){
				// In this off path the title's background uses its own prefix with "_off", not the
				// shared M_back_off sprite used elsewhere.
				transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_off";
				transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_off_" + L_SideMenu.LanguageSet;
			}
		}
	}
	
	/// <summary>
	/// Flips this button's state and shows or hides ActiveMeridians to match. ActiveMeridians is
	/// used here without a null check, so it must be assigned on any button wired to this method.
	/// </summary>
	public void ActiveImageChange(){
		string[] ActiveName = transform.FindChild("name").GetComponent<UISprite>().spriteName.Split ('_');
		if(!SelectedCheck){
			ActiveMeridians.SetActive(true);
			transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_on";
			transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_on_" + L_SideMenu.LanguageSet;
			SelectedCheck = true;
		}else if(SelectedCheck){
			ActiveMeridians.SetActive(false);
			transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "M_back_off";
			transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_off_" + L_SideMenu.LanguageSet;
			SelectedCheck = false;
		}
	}
	
	/// <summary>
	/// The title is on only when every sibling toggle other than the title itself is selected; the
	/// first unselected one turns it off and stops the scan.
	/// </summary>
	public void FindActiveMeridian(){
		string[] ActiveName = TitleBtn.transform.FindChild("name").GetComponent<UISprite>().spriteName.Split ('_');
		
		MultiTabMenu[] All;
		// GetComponentsInChildren on the parent returns this button, its active siblings, and the
		// parent itself if the parent has the component; the title is left out of the scan by
		// comparing each result against TitleBtn.
		All = transform.parent.GetComponentsInChildren<MultiTabMenu>();
		foreach(MultiTabMenu b in All){
			if(!b.SelectedCheck && b.gameObject != TitleBtn){
				TitleBtn.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "M_back_off";
				TitleBtn.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_off_" + L_SideMenu.LanguageSet;
				TitleBtn.GetComponent<MultiTabMenu>().SelectedCheck = false;
				// The select-all button is refreshed on both outcomes so it follows the new title
				// state.
				AllBtnCheck();
				return;
			}
		}	
		TitleBtn.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_on";
		TitleBtn.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = ActiveName[0] + "_" + ActiveName[1] + "_" + ActiveName[2] + "_on_" + L_SideMenu.LanguageSet;
		TitleBtn.GetComponent<MultiTabMenu>().SelectedCheck = true;
		AllBtnCheck();
	}
	
	
	/// <summary>
	/// Select-all turns on only when every object in MeridianGroups is selected, and an empty array
	/// turns it on; each entry must carry this component.
	/// </summary>
	public void AllBtnCheck(){
		foreach (GameObject all in MeridianGroups){
			if(!all.GetComponent<MultiTabMenu>().SelectedCheck){
				SelectAllBtn.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "selectback_off";
				SelectAllBtn.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = "selectall_off";
				SelectAllBtn.gameObject.GetComponent<MultiTabMenu>().SelectedCheck = false;
				return;
			}
		}
		SelectAllBtn.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = "selectall_on";
		SelectAllBtn.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "selectback_on";
		SelectAllBtn.gameObject.GetComponent<MultiTabMenu>().SelectedCheck = true;
	}
	
	/// <summary>
	/// Works as an AND that can only lower the flag: with an empty array, or with all entries
	/// selected, SelectedCheck keeps its previous value.
	/// </summary>
	public void BtnReCheck(){
		foreach(GameObject instance in SelectMeridians){
			if(!instance.GetComponent<MultiTabMenu>().SelectedCheck){
				SelectedCheck = false;
			}		
		}
	}
	
	public void SelectAll(){
		GameObject[] ActiveBtn;
		// FindGameObjectsWithTag returns only active objects, so buttons in hidden tabs keep both
		// their state and their targets unchanged.
		ActiveBtn = GameObject.FindGameObjectsWithTag("MultiBtn"); 
		foreach(GameObject btn in ActiveBtn){
			string[] BtnName = btn.transform.FindChild("name").GetComponent<UISprite>().spriteName.Split ('_');
			btn.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = BtnName[0] + "_" + BtnName[1] + "_" + BtnName[2] + "_on";
			btn.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = BtnName[0] + "_" + BtnName[1] + "_" + BtnName[2] + "_on_" + L_SideMenu.LanguageSet;
			SelectedCheck = true;
			btn.GetComponent<MultiTabMenu>().SelectedCheck = true;
			// On tagged buttons the target is optional, unlike in ActiveImageChange.
			if(btn.GetComponent<MultiTabMenu>().ActiveMeridians != null){	
				btn.GetComponent<MultiTabMenu>().ActiveMeridians.SetActive(true);
			}
		}	
		// The select-all sprites are written to this object, so wiring this method to any other
		// button repaints that button as select-all.
		transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = "selectall_on";
		transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "selectback_on";
		SelectedCheck = true;
	}	
	
	/// <summary>
	/// Toggles a group button and copies the new state, targets included, onto every button in
	/// SelectMeridians, whatever each child's previous state was.
	/// </summary>
	public void SelectMeridiansBtn(){
		
		
		string[] BtnName = transform.FindChild("name").GetComponent<UISprite>().spriteName.Split ('_');
		if(!SelectedCheck){
			transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = BtnName[0] + "_" + BtnName[1] + "_" + BtnName[2] + "_on";
			transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = BtnName[0] + "_" + BtnName[1] + "_" + BtnName[2] + "_on_" + L_SideMenu.LanguageSet;
			SelectedCheck = true;
			foreach(GameObject instance  in SelectMeridians){
				string[] SubName = instance.transform.FindChild("name").GetComponent<UISprite>().spriteName.Split ('_');
				instance.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = SubName[0] + "_" + SubName[1] + "_" + SubName[2] + "_on";
				instance.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = SubName[0] + "_" + SubName[1] + "_" + SubName[2] + "_on_" + L_SideMenu.LanguageSet;
				instance.GetComponent<MultiTabMenu>().SelectedCheck = true;
				if(instance.GetComponent<MultiTabMenu>().ActiveMeridians != null){	
					instance.GetComponent<MultiTabMenu>().ActiveMeridians.SetActive(true);
				}
			}
		}else if(SelectedCheck){
			transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "M_back_off";
			transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = BtnName[0] + "_" + BtnName[1] + "_" + BtnName[2] + "_off_" + L_SideMenu.LanguageSet;
			SelectedCheck = false;
			foreach(GameObject instance in SelectMeridians){
				string[] SubName = instance.transform.FindChild("name").GetComponent<UISprite>().spriteName.Split ('_');
				instance.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "M_back_off";
				instance.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = SubName[0] + "_" + SubName[1] + "_" + SubName[2] + "_off_" + L_SideMenu.LanguageSet;
				instance.GetComponent<MultiTabMenu>().SelectedCheck = false;
				if(instance.GetComponent<MultiTabMenu>().ActiveMeridians != null){	
					instance.GetComponent<MultiTabMenu>().ActiveMeridians.SetActive(false);
				}
			}
		}
		// Runs after either branch, so MeridianGroups and SelectAllBtn must be assigned on every
		// group button.
		AllBtnCheck();
	}
	
	public void ClearAll(){
		GameObject[] ActiveBtn;
		ActiveBtn = GameObject.FindGameObjectsWithTag("MultiBtn"); 
		foreach(GameObject btn in ActiveBtn){
			string[] BtnName = btn.transform.FindChild("name").GetComponent<UISprite>().spriteName.Split ('_');
			btn.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "M_back_off";
			btn.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = BtnName[0] + "_" + BtnName[1] + "_" + BtnName[2] + "_off_" + L_SideMenu.LanguageSet;
			SelectedCheck = false;
			btn.GetComponent<MultiTabMenu>().SelectedCheck = false;
			if(btn.GetComponent<MultiTabMenu>().ActiveMeridians != null){	
				btn.GetComponent<MultiTabMenu>().ActiveMeridians.SetActive(false);
			}
		}	
		// The select-all button is reset through SelectAllBtn rather than this object, so ClearAll
		// can be wired to a separate clear button.
		SelectAllBtn.transform.FindChild("name").gameObject.GetComponent<UISprite>().spriteName = "selectall_off";
		SelectAllBtn.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "selectback_off";
		SelectAllBtn.GetComponent<MultiTabMenu>().SelectedCheck = false;
	}
	
	/// <summary>
	/// ArrowUp must be assigned for both TabUp and TabDown; Subtitle is optional.
	/// </summary>
	public void TabUp(){
		ArrowUp.SetActive(false);
		if(Subtitle != null){
			Subtitle.SetActive(false);
		}
	}
	
	public void TabDown(){
		ArrowUp.SetActive(true);
		if(Subtitle != null){
			Subtitle.SetActive(true);
		}
	}
}
