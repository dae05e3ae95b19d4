using UnityEngine;

/// <summary>
/// Holds inspector references only.
/// </summary>
public class ContentEditor : MonoBehaviour {

	public GameObject[] LineCons;
	public GameObject[] LineCons2;
	public GameObject Waypoint;
	
	public GameObject[] WaypointParts;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
