/*
 * Links four NGUI colour sliders to the colours of chosen materials on a right and a left object.
 * A part button calls SetColorSlider or SetExtraColorSlider, which copy that part's objects and
 * material indices into static fields shared by every instance and load the sliders from the
 * part's first right material. Each slider's own instance then runs its Control method: it reads
 * its UISlider, writes the value on a 0–255 scale to its child label, and sets that one channel on
 * every listed material of both objects. Until a part is selected the shared right object is null,
 * and the slider handlers return.
 */
using UnityEngine;

public class AlphaControl : MonoBehaviour {
	/// <summary>
	/// Objects whose materials the sliders recolour once this part is selected; the right object is
	/// also the one read back into the sliders.
	/// </summary>
	public GameObject R_Objs;
	public GameObject L_Objs;

	/// <summary>
	/// Shared by every instance: part buttons write these, and the slider callbacks on other
	/// instances read them.
	/// </summary>
	public static GameObject R_CurObjs;
	public static GameObject L_CurObjs;

	/// <summary>
	/// Indices into each object's materials. The slider loops walk the right list and use the same
	/// position in the left list, so the left list must be at least as long.
	/// </summary>
	public int[] R_MaterialNo;
	public int[] L_MaterialNo;
	static int[] R_CurMaterialsNo;
	static int[] L_CurMaterialsNo;


	public GameObject RedColorSlider;
	public GameObject GreenColorSlider;
	public GameObject BlueColorSlider;
	public GameObject AlphaColorSlider;

	public GameObject NameLabelObject;

	void Start () {
		NameLabelObject = GameObject.FindGameObjectWithTag("NameLabel");

	}
	
	/// <summary>
	/// Selects this part. It shows this part's label text in the name label, stores its objects and
	/// indices in the shared fields, and loads all four sliders from the first right material.
	/// </summary>
	public void SetColorSlider()
	{
		// With no right object or red slider set, returns before the shared fields change, so the
		// previous selection stays in place.
		if (R_Objs == null || !RedColorSlider)
			return;
		
		// The name label was found by tag in Start; it receives the text of this object's child
		// label.
		NameLabelObject.GetComponent<UILabel>().text = transform.FindChild("Label").gameObject.GetComponent<UILabel>().text;
		
		R_CurObjs = R_Objs;
		L_CurObjs = L_Objs;
		
		R_CurMaterialsNo = R_MaterialNo;
		L_CurMaterialsNo = L_MaterialNo;
		
		// Channel values run from 0 to 1 and go straight into the slider.
		RedColorSlider.GetComponent<UISlider>().value = R_CurObjs.renderer.materials[R_MaterialNo[0]].color.r;
		// The label shows the channel on a 0–255 scale, truncated: 0.5 gives (int)127.5, which is
		// 127.
		RedColorSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(R_CurObjs.renderer.materials[R_MaterialNo[0]].color.r * 255)).ToString();
		
		GreenColorSlider.GetComponent<UISlider>().value = R_CurObjs.renderer.materials[R_MaterialNo[0]].color.g;
		GreenColorSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(R_CurObjs.renderer.materials[R_MaterialNo[0]].color.g * 255)).ToString();
		
		BlueColorSlider.GetComponent<UISlider>().value = R_CurObjs.renderer.materials[R_MaterialNo[0]].color.b;
		BlueColorSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(R_CurObjs.renderer.materials[R_MaterialNo[0]].color.b * 255)).ToString();
		
		AlphaColorSlider.GetComponent<UISlider>().value = R_CurObjs.renderer.materials[R_MaterialNo[0]].color.a;
		AlphaColorSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(R_CurObjs.renderer.materials[R_MaterialNo[0]].color.a * 255)).ToString();

	}
	/// <summary>
	/// Updates only the alpha label; takes this part's objects and material indices, as
	/// SetColorSlider does.
	/// </summary>
	public void SetExtraColorSlider()
	{
		// Unlike SetColorSlider, this checks the shared right object, so it returns until some
		// part has been selected.
		if (R_CurObjs == null || !RedColorSlider)
			return;
		
		NameLabelObject.GetComponent<UILabel>().text = transform.FindChild("Label").gameObject.GetComponent<UILabel>().text;
		
		R_CurObjs = R_Objs;
		L_CurObjs = L_Objs;
		R_CurMaterialsNo = R_MaterialNo;
		L_CurMaterialsNo = L_MaterialNo;

		AlphaColorSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(R_CurObjs.renderer.materials[R_MaterialNo[0]].color.a * 255)).ToString();

	}

	/// <summary>
	/// Runs on the red slider's own instance. It writes red into each selected material of both
	/// objects and keeps their green, blue and alpha.
	/// </summary>
	public void RedColorSliderControl()
	{
		// No part has been selected yet, so there are no materials to change.
		if(R_CurObjs == null)
			return;
		float sliderValue = gameObject.GetComponent<UISlider>().value;

		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(sliderValue * 255)).ToString();

		// One index drives both lists. For example, right indices {0,2} and left indices {1,3}
		// pair right material 0 with left 1, and right 2 with left 3.
		for(int i = 0; i < R_CurMaterialsNo.Length; i++)
		{
			// Color is a struct, so a new one built from the old channels replaces the material's
			// colour.
			R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color = new Color(sliderValue, R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.g,
			                                                                    R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.b,R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.a);
			L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color = new Color(sliderValue, L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.g,
			                                                                    L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.b,L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.a);
		}
	}
	
	/// <summary>
	/// Same as the red handler, for the green channel.
	/// </summary>
	public void GreenColorSliderControl()
	{
		if(R_CurObjs == null)
			return;
		float sliderValue = gameObject.GetComponent<UISlider>().value;
		
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(sliderValue * 255)).ToString();
		
		for(int i = 0; i < R_CurMaterialsNo.Length; i++)
		{
			R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color = new Color(R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.r,
			                                                                    sliderValue, R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.b,R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.a);
			L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color = new Color(L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.r,
			                                                                    sliderValue, L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.b,L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.a);
		}
	}
	
	/// <summary>
	/// Same as the red handler, for the blue channel.
	/// </summary>
	public void BlueColorSliderControl()
	{
		if(R_CurObjs == null)
			return;
		float sliderValue = gameObject.GetComponent<UISlider>().value;
		
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(sliderValue * 255)).ToString();
		
		for(int i = 0; i < R_CurMaterialsNo.Length; i++)
		{
			R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color = new Color(R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.r,
			                                                                    R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.g, sliderValue,R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.a);
			L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color = new Color(L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.r,
			                                                                    L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.g, sliderValue,L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.a);
		}
	}
	/// <summary>
	/// Same as the red handler, for the alpha channel.
	/// </summary>
	public void AlphaColorSliderControl()
	{
		if(R_CurObjs == null)
			return;
		float sliderValue = gameObject.GetComponent<UISlider>().value;
		
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(sliderValue * 255)).ToString();
		
		for(int i = 0; i < R_CurMaterialsNo.Length; i++)
		{
			R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color = new Color(R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.r,
			                                                                    R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.g, R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.b,sliderValue);
			L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color = new Color(L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.r,
			                                                                    L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.g, L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.b,sliderValue);
		}
	}
	
	/// <summary>
	/// Writes alpha exactly as AlphaColorSliderControl does, from this instance's own slider.
	/// </summary>
	public void ExtraAlphaColorSliderControl()
	{
		if(R_CurObjs == null)
			return;
		float sliderValue = gameObject.GetComponent<UISlider>().value;
		
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(sliderValue * 255)).ToString();
		
		for(int i = 0; i < R_CurMaterialsNo.Length; i++)
		{
			R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color = new Color(R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.r,
			                                                                    R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.g, 
			                                                                    R_CurObjs.renderer.materials[R_CurMaterialsNo[i]].color.b,sliderValue);
			L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color = new Color(L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.r,
			                                                                    L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.g, 
			                                                                    L_CurObjs.renderer.materials[L_CurMaterialsNo[i]].color.b,sliderValue);
		}
	}
}
