/*
 * Saves each renderer material's starting colour at start, by material index, for later reads.
 */
using UnityEngine;

public class BodyColorSet : MonoBehaviour {
	public Color[] BodyColor;

	void Start () {
		BodyColor = new Color[renderer.materials.Length];
		
		for(int i = 0; i < BodyColor.Length; i++)
		{
			BodyColor[i] = renderer.materials[i].color;
		}
	}
}
