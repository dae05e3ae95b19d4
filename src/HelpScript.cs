/*
 * Opens and closes a help window and opens a web page. Opening copies the active state of the
 * multi and content windows onto their panel objects. Closing deactivates the content window, if
 * one is set, and then this object's parent.
 */
using UnityEngine;

public class HelpScript : MonoBehaviour {
	public GameObject HelpWindow;
	public GameObject MultiWindow;
	public GameObject MultiWindowPanel;
	public GameObject ContentWindow;
	public GameObject ContentWindowPanel;
	
	public void HelpWindowActive()
	{
		HelpWindow.SetActive(true);
		
		if(MultiWindow.activeInHierarchy)
		{
			MultiWindowPanel.SetActive(true);
		}
		else if(!MultiWindow.activeInHierarchy)
		{
			MultiWindowPanel.SetActive(false);
		}
		
		if(ContentWindow.activeInHierarchy)
		{
			ContentWindowPanel.SetActive(true);
		}
		else if(!ContentWindow.activeInHierarchy)
		{
			ContentWindowPanel.SetActive(false);
		}
	}
	
	public void HelpWindowOff()
	{
		if(ContentWindow)
		ContentWindow.SetActive(false);
		
		transform.parent.gameObject.SetActive(false);
	}
	
	public void HomePageLink()
	{
		Application.OpenURL("http://www.studio-home.example");
	}
}
