/*
 * Fades the Parts objects out one after another. A button starts a coroutine that lowers each
 * part's material alpha by fadeSpeed every frame, then moves on to the next part, and logs END
 * after the last one.
 */
using UnityEngine;
using System.Collections;

public class InnerSetActive : MonoBehaviour
{	
	public GameObject[] Parts;
	public bool _SetActive;
	public int PartsNo=0;
	Shader shader2;
	public float fadeSpeed;
	void Awake() {
		shader2 = Shader.Find ("Transparent/Diffuse");
	}
	/// <summary>
	/// Each call covers one frame and then starts itself again. With fadeSpeed 0.25, starting from
	/// 1 gives 0.75, 0.5, 0.25 and 0 over four frames.
	/// </summary>
	IEnumerator PartSetActive(GameObject PartObj,float alphaFadeValue)
	{
		alphaFadeValue -= fadeSpeed;
		for (int i=0; i<PartObj.renderer.materials.Length; i++) {
			PartObj.renderer.materials [i].shader = shader2;
			PartObj.renderer.materials [i].color = new Color (1, 1, 1, alphaFadeValue);
		}
		yield return null;

		if (alphaFadeValue > 0) {
			StartCoroutine (PartSetActive (Parts [PartsNo], alphaFadeValue));
		}
		else if (alphaFadeValue <= 0 && PartsNo < Parts.Length - 1)
		{
			PartsNo += 1;
			StartCoroutine(PartSetActive(Parts[PartsNo], 1));
		}
		else if (alphaFadeValue <= 0 && PartsNo == Parts.Length - 1)
		{
			Debug.Log("END");
		}
	}
	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (100, 100, 100, 100), "FADE OUT")) {
			StartCoroutine (PartSetActive (Parts [PartsNo], 1));
		}
	}
}
