/*
 * At start, tints every material on this renderer unless the object is tagged Body, dividing the 0
 * to 255 inspector values by 255.
 */
using UnityEngine;

public class MultiPartsColorSet : MonoBehaviour {

	public float RedValue;
	public float GreenValue;
	public float BlueValue;
	public float AlphaValue;
	
	// Use this for initialization
	void Start () {

		if(gameObject.tag != "Body"){
			ColorSetting();
		}
	}
	
	void ColorSetting()
	{
		for(int i=0;i<gameObject.renderer.materials.Length;i++){
			gameObject.renderer.materials[i].color = new Color(RedValue/255, GreenValue/255, BlueValue/255, AlphaValue/255);
		}
	}
}
