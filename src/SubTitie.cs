/*
 * Keeps the first three underscore-separated parts of the sprite name and appends the current
 * LanguageSet.
 */
using UnityEngine;

public class SubTitie : MonoBehaviour {
	
	void OnEnable(){
		string[] SpriteName	= gameObject.GetComponent<UISprite>().spriteName.Split('_');
        gameObject.GetComponent<UISprite>().spriteName = SpriteName[0] + "_" + SpriteName[1] + "_" + SpriteName[2] + "_" + L_SideMenu.LanguageSet;
	}
}
