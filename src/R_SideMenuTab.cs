/*
 * Drives a side-menu tab and its sub-buttons. MainTapMenu hides all active text and origin panels,
 * swaps the tab sprites, shows this tab's linked menu in place of the one shown before, and
 * re-shows meridians and inner effects. SubBtnMenu lights this button among its siblings and dims
 * the body model. State is shared through statics: PreviousMenuTab remembers the menu last shown
 * by any tab, and Start fills Meridians, InEffs and Bodys. InnerEffMenu and MultiTabMenu therefore
 * need some instance's Start to have run first, because Meridians is null before then.
 */
using UnityEngine;
using System.Linq;

public class R_SideMenuTab : MonoBehaviour {
	
	public string SpriteImageName;        // 스프라이트 이미지 이름
	public string SpriteOffImageName;     // 스프라이트 이미지 이름
	public GameObject[] MenuTabs;      // 연결된 메뉴탭 Array
	public GameObject LinkedMenuTab;   // 연결된 메뉴탭
	public GameObject ContentPopupFrames;            // 연결된 팝업 컨텐츠 프레임
	public GameObject ContentFrame;                  // 연결된 컨텐츠 프레임
	public GameObject OriginFrame;                   // 연결된 원문 프레임
	/// <summary>
	/// Every tab shares this, so opening one tab's menu hides the menu that another tab opened
	/// last.
	/// </summary>
	public static GameObject PreviousMenuTab; // 이전의 메뉴탭
	
	public GameObject  HEAD_L,  HEAD_R,  TORSO_L,  TORSO_R;
	public static GameObject[] Meridians;    // 연결된 경혈
	public static GameObject[] InEffs;       // 연결된 내부이펙트
	public static GameObject[] Bodys;        // 연결된 인체모델
	
	/// <summary>
	/// When true, OnDisable puts this button back to its off look, so a sub-button hidden while lit
	/// shows as off when it is next enabled.
	/// </summary>
	public bool SubMenu;					// 서브 메뉴 체크
	
	public GameObject DrawLineObj;                   // 연결선 오브젝트
	public GameObject MTabBtn;                       // 메인메뉴에 속하는 메뉴들과 연결된 메인메뉴탭

	void OnDisable(){
		if(SubMenu){
			// The Background, on and off children must exist, or FindChild returns null and this
			// throws.
			transform.FindChild("Background").GetComponent<UISprite>().spriteName	= "KyurngRack_off_full";
			transform.FindChild("on").gameObject.SetActive(false);
			transform.FindChild("off").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Every instance repeats these lookups and overwrites the shared arrays; the last Start to run
	/// decides their contents, except that meridians found before and hidden since stay listed.
	/// </summary>
	void Start() {
		// Where(m => m) uses Unity's object truth test to drop entries whose objects have since
		// been destroyed.
		Meridians	= GameObject.FindGameObjectsWithTag("Meridian").Union(Meridians ?? new GameObject[0]).Where(m => m).ToArray();
		InEffs		= GameObject.FindGameObjectsWithTag("InnerEffect");
		Bodys		= GameObject.FindGameObjectsWithTag("Body");
	}
	
	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, so this hides every text and origin
	/// panel shown right now. Frames left unassigned are skipped, but DrawLineObj has no null check
	/// and must be set.
	/// </summary>
	public void MainTapMenu(){
		GameObject[] objs	= GameObject.FindGameObjectsWithTag("TextContent");
		foreach(GameObject obj in objs){
			obj.SetActive(false);
		}
		
		GameObject[] oriTexts	= GameObject.FindGameObjectsWithTag("OriginTextPanel");
		foreach(GameObject oriText in oriTexts){
			oriText.SetActive(false);
		}
		
		MainTapSpriteChange();
		InnerEffMenu();
		
        if(ContentPopupFrames)
            ContentPopupFrames.SetActive(false);
        if(ContentFrame)
		    ContentFrame.SetActive(false);
        if(OriginFrame)
		    OriginFrame.SetActive(false);

        DrawLineObj.SetActive(false);
	}
	
	/// <summary>
	/// All siblings are reset before this one is lit, so exactly this button ends up on, even if it
	/// was already on.
	/// </summary>
	public void SubBtnMenu(){
		MeridianBtnSpriteReset();
		SubBtnSpriteChange();
		InnerEffMenu();
		BodyColorOff();
	}
	
	public void MainTapSpriteChange(){
        // The tab named 04_multi_Tab uses SpriteImageName without the language suffix; every other
        // tab appends L_SideMenu.LanguageSet.
        if (transform.name != "04_multi_Tab")
            transform.FindChild("Background").GetComponent<UISprite>().spriteName = SpriteImageName + L_SideMenu.LanguageSet;
        if (transform.name == "04_multi_Tab")
            transform.FindChild("Background").GetComponent<UISprite>().spriteName = SpriteImageName;

		// Each tab in MenuTabs needs an R_SideMenuTab component. Their off sprites get the
		// language suffix, while MTabBtn's off sprite does not.
		foreach(GameObject MenuTab in MenuTabs) {
			MenuTab.transform.FindChild("Background").GetComponent<UISprite>().spriteName = MenuTab.transform.GetComponent<R_SideMenuTab>().SpriteOffImageName + L_SideMenu.LanguageSet;
		}
		if(MTabBtn)
			MTabBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = MTabBtn.transform.GetComponent<R_SideMenuTab>().SpriteOffImageName;
		// The previous menu is hidden before the linked one is shown, so if both are the same
		// object it ends up active.
		if(PreviousMenuTab)
			PreviousMenuTab.SetActive(false);
		LinkedMenuTab.SetActive(true);
		PreviousMenuTab = LinkedMenuTab;
	}
	
	public void SubBtnSpriteChange(){
		transform.FindChild("Background").GetComponent<UISprite>().spriteName	= "KyurngRack_on_full";
		transform.FindChild("on").gameObject.SetActive(true);
		transform.FindChild("off").gameObject.SetActive(false);
	}
	
	public void MeridianBtnSpriteReset(){
		// Each child of the parent, this button included, must have Background, on and off
		// children.
		for(int i = 0; i < gameObject.transform.parent.childCount; i++){
			gameObject.transform.parent.GetChild(i).FindChild("Background").GetComponent<UISprite>().spriteName = "KyurngRack_off_full";
			gameObject.transform.parent.GetChild(i).FindChild("on").gameObject.SetActive(false);
			gameObject.transform.parent.GetChild(i).FindChild("off").gameObject.SetActive(true);
		}
	}
	
	public void MeridianBtnSpriteChange(){
		transform.FindChild("Background").GetComponent<UISprite>().spriteName	= "KyurngRack_on_full";
	}
	
	/// <summary>
	/// Hiding meridians here does not drop them from Meridians, so InnerEffMenu can show them
	/// again.
	/// </summary>
	public void MultiTabMenu(){
		foreach(GameObject Meridian in Meridians){
			Meridian.SetActive(false);
		}
	}
	
	/// <summary>
	/// Unlike Meridians, InEffs holds only the effects that were active at the last Start, so an
	/// effect hidden before then is not shown again here.
	/// </summary>
	public void InnerEffMenu(){
		foreach(GameObject Meridian in Meridians){
			Meridian.SetActive(true);
		}
		
		foreach(GameObject InEff in InEffs){
			InEff.SetActive(true);
		}
	}
	
	/// <summary>
	/// Writes fixed colours to chosen material slots. On HEAD_L, slot 1 is grey 191 and opaque,
	/// slots 2 and 3 are grey 191 at alpha 90, and slot 4 is opaque black. Every other listed slot
	/// is grey 90 at alpha 90. Unlisted slots keep their colours: HEAD_L 0 and 5, HEAD_R 0 and 9,
	/// TORSO_L 0 to 6, TORSO_R 0. The renderers need at least 13, 12, 22 and 16 materials
	/// respectively, or an index throws.
	/// </summary>
	public void BodyColorOff(){
		
		HEAD_L.renderer.materials[1].color	= new Color32(191, 191, 191, 255);
		HEAD_L.renderer.materials[2].color	= new Color32(191, 191, 191, 90);
		HEAD_L.renderer.materials[3].color	= new Color32(191, 191, 191, 90);
		HEAD_L.renderer.materials[4].color	= new Color32(0, 0, 0, 255);
		HEAD_L.renderer.materials[6].color	= new Color32(90, 90, 90, 90);
		HEAD_L.renderer.materials[7].color	= new Color32(90, 90, 90, 90);
		HEAD_L.renderer.materials[8].color	= new Color32(90, 90, 90, 90);
		HEAD_L.renderer.materials[9].color	= new Color32(90, 90, 90, 90);
		HEAD_L.renderer.materials[10].color	= new Color32(90, 90, 90, 90);
		HEAD_L.renderer.materials[11].color	= new Color32(90, 90, 90, 90);
		HEAD_L.renderer.materials[12].color	= new Color32(90, 90, 90, 90);

		HEAD_R.renderer.materials[1].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[2].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[3].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[4].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[5].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[6].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[7].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[8].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[10].color	= new Color32(90, 90, 90, 90);
		HEAD_R.renderer.materials[11].color	= new Color32(90, 90, 90, 90);
		
		TORSO_L.renderer.materials[7].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[8].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[9].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[10].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[11].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[12].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[13].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[14].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[15].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[16].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[17].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[18].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[19].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[20].color	= new Color32(90, 90, 90, 90);
		TORSO_L.renderer.materials[21].color	= new Color32(90, 90, 90, 90);
		
		TORSO_R.renderer.materials[1].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[2].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[3].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[4].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[5].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[6].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[7].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[8].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[9].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[10].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[11].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[12].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[13].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[14].color	= new Color32(90, 90, 90, 90);
		TORSO_R.renderer.materials[15].color	= new Color32(90, 90, 90, 90);
	}
	
	public void BodyColorOn(){
		// This local array shadows the static InEffs and searches again, so only the inner effects
		// active now have their children hidden; the effects themselves stay active.
		GameObject[] InEffs		= GameObject.FindGameObjectsWithTag("InnerEffect");
		
		foreach(GameObject InEff in InEffs){
			for(int i = 0; i < InEff.transform.childCount; i++){
				InEff.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		
		// Slot i gets BodyColorSet.BodyColor[i], so BodyColor needs at least as many entries as
		// the renderer has materials.
		for(int i = 0; i < HEAD_L.renderer.materials.Length; i++){
			HEAD_L.renderer.materials[i].color	= HEAD_L.GetComponent<BodyColorSet>().BodyColor[i];
		}

		for(int i = 0; i < HEAD_R.renderer.materials.Length; i++){
			HEAD_R.renderer.materials[i].color	= HEAD_R.GetComponent<BodyColorSet>().BodyColor[i];
		}
		
		for(int i = 0; i < TORSO_L.renderer.materials.Length; i++){
			TORSO_L.renderer.materials[i].color	= TORSO_L.GetComponent<BodyColorSet>().BodyColor[i];
		}

		for(int i = 0; i < TORSO_R.renderer.materials.Length; i++){
			TORSO_R.renderer.materials[i].color	= TORSO_R.GetComponent<BodyColorSet>().BodyColor[i];
		}
	}
}
