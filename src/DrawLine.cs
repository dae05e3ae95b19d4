/*
 * Freehand drawing of one screen-space Vectrosity line, with undo and redo by stroke. A colour
 * button clears DoNotRun and recolours the unused segments. After that, Update appends mouse
 * points to a fixed buffer while the button is held and the pointer is not over a layer-8 object.
 * Each release records the point index where the stroke ended, so undo and redo can clear or
 * restore the colours of one stroke's segments. A full buffer or disabling the component rebuilds
 * the line from scratch.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {
	public Material lineMaterial;
	public int maxPoints = 1000;
	public float lineWidth = 4.0f;
	public int minPixelMove = 5;
	/// <summary>
	/// Segment i joins point i and point i+1, so there are maxPoints-1 segments and colours.
	/// </summary>
	private Vector2[] linePoints;
	public static Vectrosity.VectorLine line;
	public int lineIndex = 0;
	private Vector2 previousPosition;
	private int sqrMinPixelMove;
	private bool canDraw;
	private bool StopDraw;
	private int oldWidth;

	private Color[] lineColors;
	public bool DoNotRun = true;

	/// <summary>
	/// Number of strokes currently shown; undo lowers it and redo raises it.
	/// </summary>
	public int DrewLineIndex;
	public int HistoryIndex;
	/// <summary>
	/// Point index where each stroke ended, by stroke number. Entry 0 is 0, so stroke n covers the
	/// segments from entry n-1 up to entry n.
	/// </summary>
	private int[] DrewLineSection;
	/// <summary>
	/// Colours saved by undo, by segment, for redo to put back.
	/// </summary>
	private Color[] DrewLineColor;
	public GameObject ColorInfo;
	public GameObject PenBtn;
	private RaycastHit hit;

	void Start () 
	{
		DefaultDrawSetting();
	}

	void DefaultDrawSetting()
	{
		linePoints = new Vector2 [maxPoints];
		lineColors = new Color[linePoints.Length -1];
		DrewLineColor = new Color[linePoints.Length -1];

		for(int i = 0; i < lineColors.Length; i++)
		{
			DrewLineColor[i] = Color.clear;
		}
		


		line = new Vectrosity.VectorLine("DrawnLine", linePoints, lineColors, lineMaterial, lineWidth, Vectrosity.LineType.Continuous, Vectrosity.Joins.Weld);
		
		// Distances are compared squared to avoid a square root; 5 pixels becomes 25.
		sqrMinPixelMove = minPixelMove * minPixelMove;
		oldWidth = Screen.width;
		canDraw = true;

		DrewLineSection = new int[maxPoints];
		DrewLineSection[0] = 0;
		line.maxDrawIndex = lineIndex;

	}

	void GoDrawLine()
	{
		Vector2 mousePos = Input.mousePosition;

		// Presses over layer 8 objects seen by the second or third camera add no points.
		Ray ray = Camera.allCameras[1].ScreenPointToRay(mousePos);
		if(Physics.Raycast(ray,out hit,Mathf.Infinity))
		{
			if(hit.transform.gameObject.layer == 8)
				return;
		}

		ray = Camera.allCameras[2].ScreenPointToRay(mousePos);
		if(Physics.Raycast(ray,out hit,Mathf.Infinity))
		{
			if(hit.transform.gameObject.layer == 8)
				return;
		}

		if (Input.GetMouseButton(0))
		{


			Vector2 diff = mousePos - previousPosition;
			
			// A point is added only when the pointer has moved more than minPixelMove since the
			// last one and the buffer still has room.
			if (diff.sqrMagnitude > sqrMinPixelMove && canDraw)
			{
				previousPosition = mousePos;
				
				// First point of a new stroke. The last stored point moves to the press position,
				// so the new stroke does not join the previous stroke's end.
				if(StopDraw)
				{
					linePoints[lineIndex] = mousePos;
				}
				StopDraw = false;
				
				linePoints[++lineIndex] = mousePos;
				line.minDrawIndex = lineIndex-1;
				line.maxDrawIndex = lineIndex;
				// The buffer is full at index maxPoints-1 (999 by default); no more points are
				// taken until the line is reset.
				if(lineIndex >= maxPoints-1)
				{
					canDraw = false;
				}
				
				// Segment 0 starts at the unset point (0,0), so drawing waits for a second
				// segment.
				if(lineIndex > 1)
				{
					line.Draw();
				}
				
			}
		}
	}

	void DrawEndCheck()
	{
		Vector2 mousePos = Input.mousePosition;

		Ray ray = Camera.allCameras[1].ScreenPointToRay(mousePos);
		if(Physics.Raycast(ray,out hit,Mathf.Infinity))
		{
			if(hit.transform.gameObject.layer == 8)
				return;
		}

		ray = Camera.allCameras[2].ScreenPointToRay(mousePos);
		if(Physics.Raycast(ray,out hit,Mathf.Infinity))
		{
			if(hit.transform.gameObject.layer == 8)
				return;
		}

		// A release counts only after points were added since the last one; a plain click is no stroke.
		if (Input.GetMouseButtonUp(0) && !StopDraw)
		{
			if(lineIndex > 0)
				DrewLineIndex++;

			// For example, a first stroke ending at point 20 gives entry 1 = 20, and a second
			// ending at 35 gives entry 2 = 35.
			DrewLineSection[DrewLineIndex] = line.maxDrawIndex;

			StopDraw = true;

			// A full buffer is discarded at release, along with its strokes and history.
			if(line.maxDrawIndex == maxPoints-1)
			{
				ResetLine();
			}
			// A new stroke removes any undone strokes from the redo range.
			HistoryIndex = DrewLineIndex;
		}
	}

	void Update () 
	{
		// Adding points waits for a colour choice, but releases are always checked.
		if(!DoNotRun)
		{
			GoDrawLine();
		}

		
		DrawEndCheck();
		
		if (oldWidth != Screen.width)
		{
			oldWidth = Screen.width;
			Vectrosity.VectorLine.SetCamera();
		}
	}

	void OnDisable()
	{
		ResetLine();
		PenBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_pen";
	}

	void OnEnable()
	{
	
	}


	public void ResetLine()
	{
		Vectrosity.VectorLine.Destroy(ref line);
		DefaultDrawSetting();
		lineIndex = 0;
		DrewLineIndex = lineIndex;
		HistoryIndex = DrewLineIndex;
		// Drawing stays on, so the new line takes the pen's colour again.
		for(int i = 1; i < lineColors.Length; i++)
		{
			line.SetColor(ColorInfo.GetComponent<UISprite>().color, i);
		}
	}

	public void UndoDrawLine()
	{
		if(DrewLineIndex > 0)
		{
			// With entries 0, 20, 35 and a count of 2, segments 20 to 34 are saved and made clear,
			// and the count drops to 1. The points stay in the buffer.
			for(int i = DrewLineSection[DrewLineIndex-1]; i < DrewLineSection[DrewLineIndex]; i++)
			{
				DrewLineColor[i] = line.GetColor(i);
				line.SetColor(Color.clear, i);
			}

			if(DrewLineIndex > 0)
			{
				DrewLineIndex--;
			}
		}
	}

	public void RedoDrawLine()
	{
		// Restores the saved colours of the stroke after the current count; with a count of 1 and
		// entries 20 and 35, that is segments 20 to 34.
		for(int i = DrewLineSection[DrewLineIndex]; i < DrewLineSection[DrewLineIndex+1]; i++)
		{
			line.SetColor(DrewLineColor[i], i);
		}

		if(DrewLineIndex < HistoryIndex)
		{
			DrewLineIndex++;
		}
	}

	public void LineColorSetRed()
	{
		DoNotRun = false;
		
		// On a fresh line, recolouring starts at segment 1, so segment 0, which begins at the
		// unset point, keeps its initial zero colour.
		if(lineIndex == 0)
		{
			line.maxDrawIndex = 1;
		}
		// Recolours only the segments from the current end point on, so finished strokes keep
		// their colours. After 20 points with the default size, that is segments 20 to 998.
		for(int i = line.maxDrawIndex; i < lineColors.Length; i++)
		{
			line.SetColor(Color.red, i);
		}
		// ResetLine reads the pen colour back from this sprite.
		ColorInfo.GetComponent<UISprite>().color = Color.red;
	}
	
	public void LineColorSetGreen()
	{
		DoNotRun = false;
		
		if(lineIndex == 0)
		{
			line.maxDrawIndex = 1;
		}
		for(int i = line.maxDrawIndex; i < lineColors.Length; i++)
		{
			line.SetColor(Color.green, i);
		}
		ColorInfo.GetComponent<UISprite>().color = Color.green;
	}
	
	public void LineColorSetBlue()
	{
		DoNotRun = false;
		if(lineIndex == 0)
		{
			line.maxDrawIndex = 1;
		}
		for(int i = line.maxDrawIndex; i < lineColors.Length; i++)
		{
			line.SetColor(Color.blue, i);
		}
		ColorInfo.GetComponent<UISprite>().color = Color.blue;
	}
	public void LineColorSetYellow()
	{
		DoNotRun = false;
		
		if(lineIndex == 0)
		{
			line.maxDrawIndex = 1;
		}
		for(int i = line.maxDrawIndex; i < lineColors.Length; i++)
		{
			line.SetColor(Color.yellow, i);
		}
		ColorInfo.GetComponent<UISprite>().color = Color.yellow;
	}
	public void LineColorSetViolet()
	{
		DoNotRun = false;
		
		if(lineIndex == 0)
		{
			line.maxDrawIndex = 1;
		}
		for(int i = line.maxDrawIndex; i < lineColors.Length; i++)
		{
			line.SetColor(new Color(1.0f, 0, 1.0f), i);
		}
		ColorInfo.GetComponent<UISprite>().color = new Color(1.0f, 0, 1.0f);
		
	}
	public void LineColorSetBlack()
	{
		DoNotRun = false;
		
		if(lineIndex == 0)
		{
			line.maxDrawIndex = 1;
		}
		for(int i = line.maxDrawIndex; i < lineColors.Length; i++)
		{
			line.SetColor(Color.black, i);
		}
		ColorInfo.GetComponent<UISprite>().color = Color.black;
	}

	public void LineColorSetWhite()
	{
		DoNotRun = false;
		if(lineIndex == 0)
		{
			line.maxDrawIndex = 1;
		}
		for(int i = line.maxDrawIndex; i < lineColors.Length; i++)
		{
			line.SetColor(Color.white, i);
		}
		ColorInfo.GetComponent<UISprite>().color = Color.white;
	}

}
