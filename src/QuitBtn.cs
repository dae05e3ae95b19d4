/*
 * Escape opens the quit popup, whose buttons either quit the application or hide the popup's
 * parent object.
 */
using UnityEngine;

public class QuitBtn : MonoBehaviour {
	
	public GameObject QuitPopup;

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){			
			QuitPopup.SetActive(true);
		}
	}
	
	public void QuitAppOn(){
		Application.Quit();
	}
	
	public void QuitPopipOff(){
		transform.parent.gameObject.SetActive(false);
	}
}
