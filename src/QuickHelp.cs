/*
 * Shows a movement-key help panel with a title box and a body box, placed at viewport point (0.56,
 * 0.4) of this object's camera. Whether it shows comes from the User component at Start or from
 * SetIsEnabled. Releasing X or Escape while it is shown disables this component, and it disables
 * itself on its first GUI pass when not enabled.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class QuickHelp : MonoBehaviour
{
	public int label_height = 38;
	public int help_height = 150;
	public int help_width = 245;
	public int pad = 8;
	private float pos_x = 0.56f;
	private float pos_y = 0.4f;
	private Vector3 helpPos;
	private Vector3 screenPos;
	private string displayText = "Quick Help. Press ESC for details.\n" + "Press X to dismiss this help.";
	private string helpText = "" + "  Q      E        Downward, Upward" + "\n\n" + "     W            Forward" + "\n" + "  A  S  D        Left, Backward, Right" + "\n\n" + "  Z                Emergency Stop Motion" + "\n\n" + "  Space          Use Active Tool" + "\n\n" + "  Move the mouse to look around.\n";
	private object guiBodyStyle;
	private object guiTitleStyle;
	private bool isEnabled = false;
	private bool visible = false;
	public void Start()
	{
		guiBodyStyle = Resources.Load("InfoBodyStyle");
		guiTitleStyle = Resources.Load("InfoTitleStyle");
		helpPos = new Vector3(pos_x, pos_y, 0);
		// Viewport y grows upward and GUI y grows downward, which is why OnGUI subtracts
		// screenPos.y from Screen.height.
		screenPos = camera.ViewportToScreenPoint(helpPos);
		isEnabled = RuntimeServices.UnboxBoolean(UnityRuntimeServices.Invoke(gameObject.GetComponent("User"), "GetQuickHelp", new object[0], typeof(MonoBehaviour)));
		ShowQuickHelp();
	}
	public void OnGUI()
	{
		if (isEnabled)
		{
			if (visible)
			{
				GUI.skin = (GUISkin) guiTitleStyle;
				// The title box is centered on the anchor; with help_width 245, integer division
				// gives an offset of 122. The body box sits pad pixels below the title's bottom
				// edge.
				GUI.Box(new Rect(screenPos.x - help_width / 2, Screen.height - screenPos.y - label_height / 2, help_width, label_height), displayText);
				GUI.skin = (GUISkin) guiBodyStyle;
				GUI.Box(new Rect(screenPos.x - help_width / 2, Screen.height - screenPos.y + label_height / 2 + pad, help_width, help_height), helpText);
				// The X release is consumed so that other GUI code does not also act on it.
				if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.X)
				{
					Event.current.Use();
					((Behaviour) gameObject.GetComponent("QuickHelp")).enabled = false;
				}
				else if (Input.GetKeyUp("escape"))
				{
					((Behaviour) gameObject.GetComponent("QuickHelp")).enabled = false;
				}
			}
		}
		else
		{
			((Behaviour) gameObject.GetComponent("QuickHelp")).enabled = false;
		}
	}
	public void SetIsEnabled(object b)
	{
		isEnabled = RuntimeServices.UnboxBoolean(b);
	}
	public void ShowQuickHelp()
	{
		visible = true;
	}
	public void Main()
	{
	}
}
