/*
 * Based on its object's name, either spins a NowLoading indicator while the scene at build index 1
 * loads, or runs ResizeImage for a Background object.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour {	

	// Use this for initialization
	void Start () {
		if(this.transform.name == "NowLoading"){
			StartCoroutine(DisplayLoadingScreen());
		}
	}
	
	IEnumerator DisplayLoadingScreen(){
		AsyncOperation async = Application.LoadLevelAsync(1);
		while(!async.isDone){
			// Rotates 4 degrees about z each frame until loading finishes.
			transform.Rotate(Vector3.forward * -4);
			yield return null;
		}
	}
		
	void Awake(){
		if(transform.name=="Background"){
			ResizeImage();
		}
	}

	void ResizeImage(){
		if(Screen.width==540 || Screen.width==720 || Screen.width==1080 || Screen.width==1440){

		}

		if(Screen.width==800 || Screen.width==1200 || Screen.width==1600){

		}

		if(Screen.width==480 || Screen.width==768 || Screen.width==600){
				
		}
				
	}
}
