/*
 * Reads the voltage of a named switch box the object is facing and shows it above that box's
 * target in a small colour-coded panel. Update casts a ray forward at most once per
 * measurement_infrequency seconds. On the first matching hit it caches the box's Switches
 * component, then it copies the box's readings. A second step rebuilds the text and colour only
 * when those readings change. OnGUI only draws the stored strings.
 */
#pragma warning disable 168
#pragma warning disable 219


using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class Multimeter  : MonoBehaviour
{
	public LayerMask layer_mask;

	public float reach;

	public int measurement_infrequency;

	public string switch_box_name;

	/// <summary>
	/// Time.time after which the next raycast may run.
	/// </summary>
	private float next_measurement;

	private Vector3 fwd;

	private RaycastHit hit;

	private GameObject obj;

	private Switches switch_box;

	/// <summary>
	/// A value of -1 here or in returned_voltage means there is no reading. It is shown as "--".
	/// </summary>
	private int target_voltage;

	private int measured_voltage;

	private string target_voltage_s;

	private string measured_voltage_s;

	private int returned_voltage;

	private int shown_target_voltage;

	public Color gui_color;

	public Color target_voltage_color;

	public Color under_voltage_color;

	public Color over_voltage_color;

	private Color measured_voltage_color;

	public int x;

	public int y;

	public int dx;

	public int dy;

	private GUISkin gui_skin;

	private bool show_GUI;

	public Multimeter() {
		this.reach = 5;
		this.measurement_infrequency = 1;
		this.switch_box_name = "switch_box1_w_ant1b";
		this.next_measurement = 0f;
		this.target_voltage = 0;
		this.measured_voltage = 0;
		this.returned_voltage = 0;
		this.gui_color = new Color(1, 1, 1, 1);
		this.target_voltage_color = new Color(0, 1, 0, 1);
		this.under_voltage_color = new Color(1, 1, 0, 1);
		this.over_voltage_color = new Color(1, 0, 0, 1);
		this.measured_voltage_color = this.gui_color;
		this.x = 16;
		this.y = 150;
		this.dx = 50;
		this.dy = 50;
		this.show_GUI = true;
	}

	public virtual void Start()
	{
		this.gui_skin = (GUISkin)Resources.Load("StationSkin");
		this.target_voltage_s = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, this.target_voltage);
		this.measured_voltage_s = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, this.measured_voltage);
	}

	public virtual void Update()
	{
		if (Time.time > this.next_measurement)
		{
			// With an infrequency of 1, a measurement at 2.5 s blocks the next one until the time
			// passes 3.5 s.
			this.next_measurement = Time.time + this.measurement_infrequency;
			this.fwd = transform.TransformDirection(Vector3.forward);
			if (Physics.Raycast(transform.position, this.fwd, out this.hit, this.reach, this.layer_mask.value))
			{
				this.obj = this.hit.transform.gameObject;
				// A hit on an object with any other name leaves the previous readings in place.
				// Only a ray that hits nothing resets them to -1.
				if (obj.name == this.switch_box_name)
				{
					// The component is fetched once and then reused. Later hits on another object
					// with the same name still read the cached box.
					if (!this.switch_box)
					{
						this.switch_box = (Switches)obj.GetComponent(typeof(Switches));
					}
					this.returned_voltage = this.switch_box.GetVoltage();
					this.target_voltage = this.switch_box.GetTargetVoltage();
				}
			}
			else
			{
				this.returned_voltage = -1;
				this.target_voltage = -1;
			}
		}
		// Labels and colour are rebuilt only when the measured value or the target changes.
		if (this.returned_voltage != this.measured_voltage || this.target_voltage != this.shown_target_voltage)
		{
			this.measured_voltage = this.returned_voltage;
			this.shown_target_voltage = this.target_voltage;
			this.measured_voltage_s = ((this.measured_voltage >= 0) ? Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, this.measured_voltage) : "--");
			this.target_voltage_s = ((this.target_voltage >= 0) ? Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, this.target_voltage) : "--");
			// With no reading the text uses the plain colour. Below target it uses the under
			// colour, above target the over colour, and the target colour when equal. For example,
			// 115 against 120 shows the under colour.
			if (this.measured_voltage < 0)
			{
				this.measured_voltage_color = this.gui_color;
			}
			else
			{
				if (this.measured_voltage < this.target_voltage)
				{
					this.measured_voltage_color = this.under_voltage_color;
				}
				else
				{
					if (this.measured_voltage > this.target_voltage)
					{
						this.measured_voltage_color = this.over_voltage_color;
					}
					else
					{
						this.measured_voltage_color = this.target_voltage_color;
					}
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		if (this.show_GUI)
		{
			GUI.skin = this.gui_skin;
			// Positions inside the group are relative to its corner at (x, y).
			GUI.BeginGroup(new Rect(this.x, this.y, this.dx, this.dy));
			GUI.Box(new Rect(0f, 0f, this.dx, this.dy), string.Empty);
			GUI.color = this.measured_voltage_color;
			GUI.Label(new Rect(10f, 5f, 50f, 20f), this.measured_voltage_s, "heading");
			// GUI.color is reset so the target line is drawn in gui_color.
			GUI.color = this.gui_color;
			GUI.Label(new Rect(10f, 25f, 50f, 20f), this.target_voltage_s, "heading");
			GUI.EndGroup();
		}
	}

	public virtual void ToggleDisplay()
	{
		this.show_GUI = !(this.show_GUI);
	}

	public virtual void Main()
	{
	}
}
#pragma warning restore 168
#pragma warning restore 219
