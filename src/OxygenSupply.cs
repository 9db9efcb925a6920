/*
 * Tracks an oxygen level that starts at 1 and is drawn down by Spend, which callers invoke with an
 * energy amount. Each unfrozen call removes energy times oxygenMoveCost plus a fixed rest cost,
 * then checks three stages in turn: a one-time quarter-tank warning on the state object, a
 * one-time alarm sound and vision blur at the low threshold, and a rescue coroutine once oxygen
 * reaches zero. OnGUI draws the level as a bar with elapsed time, not counting time spent frozen,
 * which Update accumulates. Start must run before Spend because it fetches the components and
 * objects that Spend and RescueAstronaut call.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class OxygenSupply : MonoBehaviour
{
	public float o2 = 1f;
	public float lowO2Threshold = 0.1f;
	public float oxygenMoveCost = 0.0005f;
	public float oxygenRestCost = 0.0001f;
	public void Spend(object energy)
	{
		if (!frozen)
		{
			// energy is an untyped object, so the multiply and subtract go through runtime
			// operator dispatch; with energy 2 this removes 0.001, and the rest cost below brings
			// the total to 0.0011.
			o2 = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", o2, RuntimeServices.InvokeBinaryOperator("op_Multiply", energy, oxygenMoveCost)));
			o2 -= oxygenRestCost;
			// The flag makes the warning fire once; with the default o2 of 1, quarterTank is 0.25.
			if (o2 <= quarterTank && !warnedAtQuarterTank)
			{
				warnedAtQuarterTank = true;
				UnityRuntimeServices.Invoke(state, "QuarterTankWarning", new object[0], typeof(MonoBehaviour));
			}
			if (o2 <= lowO2Threshold)
			{
				// The call that first crosses the threshold only blurs vision, so if it also takes
				// o2 to zero, the rescue starts on the next call.
				if (!visionIsBlurred)
				{
					visionIsBlurred = true;
					UnityRuntimeServices.Invoke(audioPlayer, "Play", new object[1]
					{
						"Capcom21"
					}, typeof(MonoBehaviour));
					graphics.StartCoroutine_Auto(graphics.BlurVision());
				}
				else if (o2 <= 0 && !rescued)
				{
					this.StartCoroutine_Auto(this.RescueAstronaut());
				}
			}
		}
	}
	private float damageCost = 0.002f;
	private int showDamage = 0;
	public float GetRemainingOxygen()
	{
		// Spend and Damage can push o2 below zero, so the reported value is clamped at 0.
		return o2 < 0 ? 0 : o2;
	}
	private float o2BarColorChangeThreshold = 0.25f;
	private float quarterTank;
	public OxygenSupply()
	{
		// Taken from o2 at construction, so with the field's default of 1 it is 0.25.
		quarterTank = o2 / 4f;
	}
	public int GetTimeElapsed()
	{
		// Paused time is subtracted so that frozen periods do not count toward the mission clock.
		int elapsedGameTime = (int) ((double) Time.timeSinceLevelLoad - (double) amountOfTimePaused);
		return elapsedGameTime;
	}
	private int o2BarWidth = 680;
	private int o2BarHeight = 32;
	public void OnGUI()
	{
		if (display)
		{
			GUI.skin = (GUISkin) guiSkin;
			// The bar turns red below 0.25 and also while a damage flash is counting down;
			// showDamage drops by one per OnGUI call, not per frame.
			if (o2 > o2BarColorChangeThreshold && !(showDamage > 0))
			{
				GUI.color = new Color(0, 1, 0, 1);
			}
			else
			{
				GUI.color = new Color(1, 0, 0, 1);
				showDamage--;
			}
			// A scrollbar is used as a fill bar over the range 0 to 1, with negative oxygen shown
			// as empty.
			GUI.HorizontalScrollbar(new Rect(70, 20, o2BarWidth, o2BarHeight), 0, Mathf.Max(o2, 0), 0, 1);
			GUI.color = new Color(1, 1, 1, 1);
			GUI.Label(new Rect(16, 16, o2BarWidth, o2BarHeight), "Oxygen");
			int elapsedGameTime = (int) ((double) Time.timeSinceLevelLoad - (double) amountOfTimePaused);
			GUI.Label(new Rect(16, 40, o2BarWidth, o2BarHeight), "+" + elapsedGameTime + " s");
		}
	}
	private bool display = true;
	public void ToggleDisplay()
	{
		display = !display;
	}
	private bool visionIsBlurred = false;
	private bool rescued = false;
	private bool warnedAtQuarterTank = false;
	private Alert alert;
	private LevelInfo info;
	private GraphicsModule graphics;
	private object audioPlayer;
	private object state;
	public IEnumerator RescueAstronaut()
	{
		// Set before anything else so that later Spend calls do not start a second rescue.
		rescued = true;
		// The last alert plays and the debriefing loads five seconds later only when the mission
		// is not already complete.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(state, "MissionIsComplete", new object[0])))
		{
			UnityRuntimeServices.Invoke(audioPlayer, "Play", new object[1]
			{
				"Capcom20"
			}, typeof(MonoBehaviour));
			yield return new WaitForSeconds(5);
			UnityRuntimeServices.Invoke(state, "LoadDebriefingScreen", new object[0], typeof(MonoBehaviour));
		}
		yield return null;
	}
	private object guiSkin;
	public void Start()
	{
		alert = (Alert) gameObject.GetComponent(typeof(Alert));
		info = (LevelInfo) gameObject.GetComponent(typeof(LevelInfo));
		graphics = (GraphicsModule) gameObject.GetComponent(typeof(GraphicsModule));
		audioPlayer = info.GetAudioPlayer();
		state = info.GetStateObject();
		guiSkin = Resources.Load("StationSkin");
	}
	private float amountOfTimePaused = 0f;
	public void Freeze(object b)
	{
		frozen = RuntimeServices.UnboxBoolean(b);
	}
	private float startTime = 0f;
	private bool frozen = false;
	public void Update()
	{
		if (frozen)
		{
			// Grows only while frozen, which keeps GetTimeElapsed and the on-screen clock paused.
			amountOfTimePaused += Time.deltaTime;
		}
	}
	public void Damage()
	{
		// Applies even while frozen and makes the bar red for the next 30 OnGUI calls.
		o2 -= damageCost;
		showDamage = 30;
	}
	public void Main()
	{
	}
}
