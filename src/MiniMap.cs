using UnityEngine;

/// <summary>
/// Small HUD map, north up: the player at its centre, the goal with its GoalLabel, and a yellow dot
/// for each object that carries the tools' tag. Things farther than range sit on the map's edge.
/// </summary>
[System.Serializable]
public class MiniMap : MonoBehaviour
{
	public GameObject goal;
	public string GoalLabel = "";
	public string toolTag = "Tool";
	public float range = 60f;
	public int size = 120;
	
	private bool display = true;
	private object guiSkin;
	
	public void Start ()
	{
		guiSkin = Resources.Load ("StationSkin");
	}
	
	public void OnGUI ()
	{
		if (display)
		{
			GUI.skin = (GUISkin)guiSkin;
			GUI.Box (new Rect (Screen.width - size - 16, 64, size, size), "");
			GUI.Label (Dot (transform.position), "+");
			
			if (goal)
			{
				Rect g = Dot (goal.transform.position);
				GUI.Label (g, "o");
				GUI.Label (new Rect (g.x + 10, g.y, 100, 20), GoalLabel);
			}
			
			GUI.color = new Color (1, 1, 0, 1);
			foreach (GameObject tool in GameObject.FindGameObjectsWithTag (toolTag))
				GUI.Label (Dot (tool.transform.position), ".");
			GUI.color = Color.white;
		}
	}
	
	// Where a world position falls on the map, as the rectangle of its marker.
	private Rect Dot (Vector3 position)
	{
		Vector3 offset = position - transform.position;
		offset.y = 0;
		if (offset.magnitude > range)
			offset = offset.normalized * range;
		float half = size / 2;
		return new Rect (Screen.width - size - 16 + half + offset.x / range * half - 4, 64 + half - offset.z / range * half - 8, 16, 16);
	}
	
	public void ToggleDisplay ()
	{
		display = !display;
	}
}
