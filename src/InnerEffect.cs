/*
 * Moves this object along a chain of waypoints with iTween; each finished move calls tween again.
 * At configured waypoints it starts text effects, a rim glow on parts and an alpha pulse on organ
 * materials. Awake builds the path from TrailLine's children, and ResetTween puts the object back
 * at the start. When the path ends, the WaypointMove on TweenManager advances its part counter and
 * starts the next part. The glow and pulse coroutines restart themselves every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AllTwinkleParts
{
	public GameObject[] TwinkleParts;
	public float WaitTime;
	
}

[System.Serializable]
public class TwinkleOrgans
{
	public GameObject[] OrgansParts;
	/// <summary>
	/// Material index for each entry of OrgansParts, at the same position.
	/// </summary>
	public int[] No;
}

[System.Serializable]
public class WayPointSpot
{
	public GameObject[] TwinkleParts;
	public TwinkleOrgans TwOrgans;
	public float WaitTime;
	/// <summary>
	/// Value of currentWaypoint at which this spot fires; spots are taken in array order.
	/// </summary>
	public int WayPointSpotNo;
	public string TextNo;
	public bool FadeCheck;
	public bool ShaderChangeCheck;
	public bool OrgansCheck;
}

public class InnerEffect : MonoBehaviour {
	public float delaytime = 0.2f;
	public WayPointSpot[] WPspot;
	public float SetTwinkleTime = 2.0f;
	public float SetStartFadeTime = 0.1f;
	public int PartsNo;
	public int StartFadePartsNo;
	public Transform TrailLine;
	public GameObject TweenManager;
	/// <summary>
	/// Filled in Awake from TrailLine's children named 0, 1, 2…, so those children must be named by
	/// their index.
	/// </summary>
	public Transform[] path;
	public int currentWaypoint;
	public float speed;
	public float fadeSpeed;
	public string ContentTextName;
	public string OriginTextName;
	private float shininess;
	private float alphavalue;
	private Color trailColor;
	public bool SubEffPart;
	public bool StartPart;
	GameObject ContentTextObj;
	GameObject OriginTextObj;

	/// <summary>
	/// Index of the next spot in WPspot to fire.
	/// </summary>
	public int TextSyncNo;

	void OnEnable()
	{
		ResetTween();
	}

	void OnDisable()
	{
		iTween.Stop(gameObject);
	}

	void Awake()
	{
		if(TrailLine)
		{
			path = new Transform[TrailLine.childCount];
			
			for(int i = 0; i < TrailLine.childCount; i++)
			{
				path[i] = TrailLine.FindChild(i.ToString());
			}
		}
		// Starting trail colour, restored each time the trail turns on.
		trailColor = GetComponent<TrailRenderer>().material.color;

		ResetTween();
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Unity runs this as a coroutine: one second after a collider enters, that collider's object
	/// starts glowing.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other)
	{
		yield return new WaitForSeconds(1);
		StartCoroutine(TwinklePoint(other.gameObject));
	}

	IEnumerator TwinklePoint(GameObject TwPoint)
	{
		// Rim power runs from 0 to 6 and back once a second: 3 at time 0.25, 6 at 0.5, 3 again at
		// 0.75.
		shininess = Mathf.PingPong(Time.time*12,6);

		TwPoint.tag = "Point";
		TwPoint.renderer.materials[0].SetColor("_RimColor", Color.white);
		TwPoint.renderer.materials[0].SetFloat("_RimPower", shininess);
		
		// Waits one frame, then starts a fresh copy, so the glow is updated every frame with no
		// end condition.
		yield return null;
		StartCoroutine(TwinklePoint(TwPoint));
	}

	public void ResetTween()
	{
		// Requires a non-empty path.
		transform.position = path[0].transform.position;
		transform.eulerAngles = new Vector3(0,0,0);
		currentWaypoint = 0;
		TextSyncNo = 0;
	}


	IEnumerator TwinkleWait(WayPointSpot Wsp,float Wtime)
	{
		yield return new WaitForSeconds(Wtime);
		StartCoroutine(TwinkleEffect(Wsp));
	}

	IEnumerator TwinkleEffect(WayPointSpot Wsp)
	{

		shininess = Mathf.PingPong(Time.time*12,6);

		for(int i = 0; i < Wsp.TwinkleParts.Length; i++)
		{
				Wsp.TwinkleParts[i].tag = "Point";
			Wsp.TwinkleParts[i].renderer.materials[0].SetColor("_RimColor", Color.white);
			Wsp.TwinkleParts[i].renderer.materials[0].SetFloat("_RimPower", shininess);
		}
		yield return null;
		StartCoroutine(TwinkleEffect(Wsp));
	}

	IEnumerator TwinkleOrgans(WayPointSpot Wsp)
	{
		// Alpha runs between 0.23 and 0.63 and back, a full cycle about every 2.7 seconds (0.8 /
		// 0.3).
		alphavalue = Mathf.PingPong(Time.time*0.3f,0.4f)+0.23f;
		for(int i = 0; i < Wsp.TwOrgans.OrgansParts.Length; i++)
		{
			// Takes the original colour saved by BodyColorSet, so each part needs that component;
			// only alpha changes.
			Color _color = Wsp.TwOrgans.OrgansParts[i].GetComponent<BodyColorSet>().BodyColor[Wsp.TwOrgans.No[i]];
			Wsp.TwOrgans.OrgansParts[i].renderer.materials[Wsp.TwOrgans.No[i]].color = new Color(_color.r, _color.g, _color.b, alphavalue);
		}
		yield return null;
		StartCoroutine(TwinkleOrgans(Wsp));
	}

	public IEnumerator StopTwinkle()
	{
		StopCoroutine("TwinkleEffect");
		StopCoroutine("TwinkleOff");
		yield return null;
	}

	public void tween()
	{
		if(!SubEffPart)
		{
			// Only the next spot in order is checked against currentWaypoint.
			if(currentWaypoint == WPspot[TextSyncNo].WayPointSpotNo )
			{
				// Text objects are found by name, as the prefix plus the spot's TextNo; a missing
				// object is skipped.
				ContentTextObj = GameObject.Find(ContentTextName + WPspot[TextSyncNo].TextNo);
				OriginTextObj = GameObject.Find(OriginTextName + WPspot[TextSyncNo].TextNo);

				if(ContentTextObj)
				{
					ContentTextObj.GetComponent<TextFlow>().TextFlowEffect();
				}
				
				if(OriginTextObj)
				{
					OriginTextObj.GetComponent<TextFlow>().TextFlowEffect();
				}

				if(WPspot[TextSyncNo].ShaderChangeCheck)
				{
					StartCoroutine(TwinkleWait(WPspot[TextSyncNo],WPspot[TextSyncNo].WaitTime));
				}

				if(WPspot[TextSyncNo].OrgansCheck)
				{
					StartCoroutine(TwinkleOrgans(WPspot[TextSyncNo]));
				}

				// Stays on the last spot once reached, so the array is never read past its end.
				if(TextSyncNo < WPspot.Length - 1)
				{
					TextSyncNo++;
				}
			}

		}


		// Waypoints 0 to Length-3 each start a linear move of speed seconds to
		// path[currentWaypoint], with tween as the callback. With 5 points, that is waypoints 0, 1
		// and 2.
		if(currentWaypoint == 0)
		{
			iTween.MoveTo(this.gameObject, iTween.Hash("position", path[currentWaypoint], 
		                                           "axis", "xyz", "time", speed, "easetype", "linear",
			                                            "oncomplete", "tween"));
		}
		
		if(currentWaypoint > 0 && currentWaypoint < path.Length-2)
		{
			iTween.MoveTo(this.gameObject, iTween.Hash("position", path[currentWaypoint], 
		                                           "axis", "xyz", "time", speed, "easetype", "linear",
		                                           "oncomplete", "tween"));
		}
		
		// At Length-2 only time, delay and the callback are passed, with no position. At Length-1
		// no new tween starts, so the chain stops.
		if(currentWaypoint == path.Length-2)
		{
			iTween.MoveTo(this.gameObject, iTween.Hash ( "time", speed, "delay", delaytime,
			                                            "oncomplete", "tween")); 
		}

		// Trail turns on after leaving the start point, so no streak is drawn from the reset
		// position, with the colour the end of the last run cleared.
		if(currentWaypoint == 1)
		{
			gameObject.GetComponent<TrailRenderer>().enabled = true;
			gameObject.GetComponent<TrailRenderer>().material.color = trailColor;
		}


		// From waypoint 10 on, the object is on layer 0; ResetTween does not set it back.
		if(currentWaypoint == 10)
		{
			gameObject.layer = 0;
		}

		if(currentWaypoint == path.Length-1)
		{
			gameObject.GetComponent<TrailRenderer>().enabled = false;
			// Trail material is made fully transparent until the next run turns the trail on.
			gameObject.GetComponent<TrailRenderer>().material.color = new Color(0,0,0,0);
		}



		// With 5 points, this reaches 5 after the call at Length-1, which triggers the hand-over
		// below.
		currentWaypoint++;

		// One past the last waypoint, hands over to the manager's next tween part, if any remain;
		// the restart is the last thing this call does.
		if(!SubEffPart && currentWaypoint == path.Length 
			&& TweenManager.GetComponent<WaypointMove>().CurrentTweenPartNum < TweenManager.GetComponent<WaypointMove>().TweenPartNum)
		{
			TweenManager.GetComponent<WaypointMove>().CurrentTweenPartNum++;
			TweenManager.GetComponent<WaypointMove>().TweenStart();
		}
	}
}
