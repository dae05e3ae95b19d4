/*
 * Edits the diffuse color, specular color and shininess of a group of line parts through sliders.
 * SetColorSlider, called on the object that owns a group, stores its LinePart array in the static
 * CurrentLineParts. It then loads the sliders from the first child of the first part. The other
 * methods run on the slider objects themselves. Each reads its own UISlider value, shows it in its
 * Label child, and writes that one channel to every child renderer of every part in
 * CurrentLineParts. Until a SetColorSlider call gets past its checks, every handler returns
 * without change.
 */
using UnityEngine;

public class LineColorControl : MonoBehaviour {

	public GameObject[] LinePart;
	/// <summary>
	/// This is static, so the most recent SetColorSlider call decides which group every slider
	/// edits.
	/// </summary>
	public static GameObject[] CurrentLineParts;
	
	public GameObject RedColorSlider;
	public GameObject GreenColorSlider;
	public GameObject BlueColorSlider;
	
	public GameObject NameLabelObject;
	
	/// <summary>
	/// Returns before touching shared state when the first part or the red slider is unassigned.
	/// </summary>
	public void SetColorSlider(){
		
		if(LinePart[0] == null){
			return;
		}

		if(!RedColorSlider){
			return;
		}

		CurrentLineParts = LinePart;
		
		// The name label shows this object's name, identifying the group being edited.
		NameLabelObject.GetComponent<UILabel>().text = transform.name;
		
		RedColorSlider.GetComponent<UISlider>().value = LinePart[0].transform.GetChild(0).renderer.material.color.r;
		// Labels show the 0 to 1 channel scaled to 0 to 255 and truncated, so 0.5 reads 127.
		RedColorSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(LinePart[0].transform.GetChild(0).renderer.material.color.r*255)).ToString();
		GreenColorSlider.GetComponent<UISlider>().value = LinePart[0].transform.GetChild(0).renderer.material.color.g;
		GreenColorSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(LinePart[0].transform.GetChild(0).renderer.material.color.g*255)).ToString();
		BlueColorSlider.GetComponent<UISlider>().value = LinePart[0].transform.GetChild(0).renderer.material.color.b;
		BlueColorSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(LinePart[0].transform.GetChild(0).renderer.material.color.b*255)).ToString();
		
		// The specular and shininess sliders are found by scene name, not through fields, so
		// objects with these exact names must exist.
		GameObject.Find("08_SpecRed_r").GetComponent<UISlider>().value = LinePart[0].transform.GetChild(0).renderer.material.GetColor("_SpecColor").r;
		GameObject.Find("08_SpecRed_r").transform.FindChild("Label").GetComponent<UILabel>().text = ((int)(LinePart[0].transform.GetChild(0).renderer.material.GetColor("_SpecColor").r*255)).ToString();
		
		GameObject.Find("09_SpecGreen_g").GetComponent<UISlider>().value = LinePart[0].transform.GetChild(0).renderer.material.GetColor("_SpecColor").g;
		GameObject.Find("09_SpecGreen_g").transform.FindChild("Label").GetComponent<UILabel>().text = ((int)(LinePart[0].transform.GetChild(0).renderer.material.GetColor("_SpecColor").g*255)).ToString();
		
		GameObject.Find("10_SpecBlue_b").GetComponent<UISlider>().value = LinePart[0].transform.GetChild(0).renderer.material.GetColor("_SpecColor").b;
		GameObject.Find("10_SpecBlue_b").transform.FindChild("Label").GetComponent<UILabel>().text = ((int)(LinePart[0].transform.GetChild(0).renderer.material.GetColor("_SpecColor").b*255)).ToString();
		
		GameObject.Find("11_Shininess").GetComponent<UISlider>().value = LinePart[0].transform.GetChild(0).renderer.material.GetFloat("_Shininess");
		// Shininess is shown as the raw float, without the 255 scaling.
		GameObject.Find("11_Shininess").transform.FindChild("Label").GetComponent<UILabel>().text = LinePart[0].transform.GetChild(0).renderer.material.GetFloat("_Shininess").ToString();
	}

	
	/// <summary>
	/// Handlers must be attached to a slider object. This one changes only red, reading green, blue
	/// and alpha back from each child's current material color.
	/// </summary>
	public void RedColorSliderControl(){

		if(CurrentLineParts==null){
			return;
		}

		// Reads the UISlider on this object, not RedColorSlider.
		float RedColor=gameObject.GetComponent<UISlider>().value;
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(RedColor*255)).ToString();
		
		foreach(GameObject LPart in CurrentLineParts){
			
			for(int i=0; i<LPart.transform.childCount; i++){ 
				// Every child of every part in the group gets the same red value.
				LPart.transform.GetChild(i).renderer.material.color=new Color(RedColor,LPart.transform.GetChild(i).renderer.material.color.g, LPart.transform.GetChild(i).renderer.material.color.b, LPart.transform.GetChild(i).renderer.material.color.a);	
				
				
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Same steps as the red handler, for the green channel only.
	/// </summary>
	public void GreenColorSliderControl(){

		if(CurrentLineParts==null){
			return;
		}

		float GreenColor=gameObject.GetComponent<UISlider>().value;
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(GreenColor*255)).ToString();
		
		
		foreach(GameObject LPart in CurrentLineParts){
			
			for(int i=0; i<LPart.transform.childCount; i++){ 
				LPart.transform.GetChild(i).renderer.material.color=new Color(LPart.transform.GetChild(i).renderer.material.color.r,GreenColor, LPart.transform.GetChild(i).renderer.material.color.b, LPart.transform.GetChild(i).renderer.material.color.a);	
			}
			
		}
	}
	
	/// <summary>
	/// Same steps as the red handler, for the blue channel only.
	/// </summary>
	public void BlueColorSliderControl(){

		if(CurrentLineParts==null){
			return;
		}

		float BlueColor=gameObject.GetComponent<UISlider>().value;
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(BlueColor*255)).ToString();
		
		
		foreach(GameObject LPart in CurrentLineParts){
			
			for(int i=0; i<LPart.transform.childCount; i++){ 
				LPart.transform.GetChild(i).renderer.material.color=new Color(LPart.transform.GetChild(i).renderer.material.color.r,LPart.transform.GetChild(i).renderer.material.color.g, BlueColor, LPart.transform.GetChild(i).renderer.material.color.a);	
			}
			
		}
	}
	
	/// <summary>
	/// Specular channels go through the _SpecColor property, because Material.color covers only the
	/// main color.
	/// </summary>
	public void SpecRedSliderControl(){

		if(CurrentLineParts==null){
			return;
		}

		float SpecRedvalue=gameObject.GetComponent<UISlider>().value;
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(SpecRedvalue*255)).ToString();
		
		
		foreach(GameObject LPart in CurrentLineParts){
			
			for(int i=0; i<LPart.transform.childCount; i++){
				
				Color _Color=new Color(SpecRedvalue,LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").g, LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").b, LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").a);			
				
				LPart.transform.GetChild(i).renderer.material.SetColor("_SpecColor",_Color);	
			}
			
		}
		
	}
	
	/// <summary>
	/// Same read-modify-write of _SpecColor, changing only green.
	/// </summary>
	public void SpecGreenSliderControl(){

		if(CurrentLineParts==null){
			return;
		}

		float SpecGreenvalue=gameObject.GetComponent<UISlider>().value;
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(SpecGreenvalue*255)).ToString();
		
		
		foreach(GameObject LPart in CurrentLineParts){
			
			for(int i=0; i<LPart.transform.childCount; i++){ 
				
				Color _Color=new Color(LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").r,SpecGreenvalue, LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").b, LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").a);			
				
				LPart.transform.GetChild(i).renderer.material.SetColor("_SpecColor",_Color);	
			}
			
		}
	}
	
	/// <summary>
	/// Same read-modify-write of _SpecColor, changing only blue.
	/// </summary>
	public void SpecBlueSliderControl(){

		if(CurrentLineParts==null){
			return;
		}

		float SpecBluevalue=gameObject.GetComponent<UISlider>().value;
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = ((int)(SpecBluevalue*255)).ToString();
		
		
		foreach(GameObject LPart in CurrentLineParts){
			
			for(int i=0; i<LPart.transform.childCount; i++){ 
				
				Color _Color=new Color(LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").r,LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").g, SpecBluevalue, LPart.transform.GetChild(i).renderer.material.GetColor("_SpecColor").a);			
				
				LPart.transform.GetChild(i).renderer.material.SetColor("_SpecColor",_Color);	
			}
			
		}
	}
	
	/// <summary>
	/// Sets the _Shininess float on every child, using the slider's 0 to 1 value unscaled.
	/// </summary>
	public void ShininessControl(){

		if(CurrentLineParts==null){
			return;
		}

		float Shininessvalue=gameObject.GetComponent<UISlider>().value;
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = Shininessvalue.ToString();
		
		
		foreach(GameObject LPart in CurrentLineParts){
			
			for(int i=0; i<LPart.transform.childCount; i++){ 
				LPart.transform.GetChild(i).renderer.material.SetFloat("_Shininess",Shininessvalue);			
			}
		}
	}
	
}
