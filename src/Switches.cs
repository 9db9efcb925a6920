/*
 * Runs a switch puzzle in which each switch adds its voltage while on, and the box is solved when
 * the running total equals target. Start rounds and clamps the target and switch count.
 * GenerateSolution makes values in steps of 5, where a leading subset sums to the target.
 * InitializeSwitches then shuffles those values across the named switch objects. Number keys 1 to
 * 5 toggle switches, and GetVoltage and GetTargetVoltage supply readings to other components.
 */
#pragma warning disable 168
#pragma warning disable 219


using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using UnityScript;

[System.Serializable]
public class Switches  : MonoBehaviour
{
	public bool debug;

	public int num_switches;

	public int target;

	/// <summary>
	/// How many leading entries of the generated solution add up to the target.
	/// </summary>
	private int answer_switches;

	/// <summary>
	/// Sum of the values of the switches that are currently on.
	/// </summary>
	private int current_voltage;

	private UnityScript.Lang.Array switches;

	private UnityScript.Lang.Array names;

	public Switches() {
		this.debug = true;
		this.num_switches = 5;
		this.target = 120;
		this.current_voltage = 0;
		this.switches = new UnityScript.Lang.Array();
		// Scene object names whose Animation drives each switch. Their count caps num_switches.
		this.names = new UnityScript.Lang.Array("L6_switch_1", "L6_switch_2", "L6_switch_3", "L6_switch_4", "L6_switch_5");
	}

	public virtual void Start()
	{
		// Rounds the target down to a multiple of 5, so 123 becomes 120.
		if (this.target % 5 != 0)
		{
			this.target -= this.target % 5;
		}
		if (this.num_switches < 2)
		{
			this.num_switches = 2;
		}
		if (this.num_switches > this.names.length)
		{
			this.num_switches = this.names.length;
		}
		// Each answer switch gets at least 5, so the target must cover 5 per switch. With 5
		// switches the minimum is 25.
		if (this.target < 5 * this.num_switches)
		{
			this.target = 5 * this.num_switches;
		}
		this.InitializeSwitches(this.GenerateSolution());
		if (this.debug)
		{
			this.PrintSolution();
		}
	}

	public virtual UnityScript.Lang.Array GenerateSolution()
	{
		UnityScript.Lang.Array solution = new UnityScript.Lang.Array();
		int i = 0;
		for (; i < this.num_switches; i++)
		{
			solution[i] = 5;
		}
		// Random.Range with ints excludes the upper bound, so with 5 switches there are 2 to 4
		// answer switches.
		this.answer_switches = UnityEngine.Random.Range(2, this.num_switches);
		// Counts the steps of 5 left after each answer switch has its base 5. For target 120 with
		// 3 answer switches this is (120 - 15) / 5 = 21 steps. Each step goes to a random answer
		// switch, so together they sum to 120.
		int t = (this.target - 5 * this.answer_switches) / 5;
		int k = 0;
		for (; 0 < t; t--)
		{
			k = UnityEngine.Random.Range(0, this.answer_switches);
			solution[k] = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", solution[k], 5);
		}
		int min = 1;
		// Each remaining switch gets 5 × Range(1, max), where max is three quarters of the target
		// counted in fives. For a target of 120, max is 18, so these values run from 5 to 85.
		int max = this.target * 3 / 4 / 5;
		for (int j = this.answer_switches; j < this.num_switches; j++)
		{
			solution[j] =  UnityEngine.Random.Range(min, max) * 5;
		}
		return solution;
	}

	public virtual void InitializeSwitches(object solution)
	{
		int target_item;
		// Every switch starts off, so nothing is measured.
		this.current_voltage = 0;
		UnityScript.Lang.Array nums = new UnityScript.Lang.Array();
		int i;
		for (i = 0; i < this.num_switches; i++)
		{
			nums[i] = i;
		}
		for (i = 0; i < this.num_switches; i++)
		{
			// Picks a random remaining solution index and then removes it. Switch i therefore gets
			// a shuffled value, and each value is used once.
			target_item = UnityEngine.Random.Range(0, nums.length);
			var switchInfo = new Boo.Lang.Hash();
			switchInfo.Add("on", false);
			switchInfo.Add("value", Boo.Lang.Runtime.RuntimeServices.GetSlice(solution, string.Empty, new [] {nums[target_item]}));
			switchInfo.Add("animations", GameObject.Find((string)this.names[i]).GetComponent(typeof(Animation)));
			this.switches[i] = switchInfo;
			// "used" marks answer switches; it is used only by PrintSolution.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool( Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", nums[target_item], this.answer_switches)))
			{
				Boo.Lang.Runtime.RuntimeServices.SetSlice(this.switches[i], string.Empty, new object[] {"used", true});
			}
			nums.RemoveAt(target_item);
		}
	}

	public virtual int GetVoltage()
	{
		return this.current_voltage;
	}

	public virtual int GetTargetVoltage()
	{
		return this.target;
	}

	public virtual bool Solved()
	{
		return this.current_voltage == this.target;
	}

	public virtual void ToggleSwitch(object n)
	{
		// n is 1-based, so key 1 toggles switches[0].
		object switchInfo = this.switches[Boo.Lang.Runtime.RuntimeServices.UnboxInt32( Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", n, 1))];
		// Flips the on state and adds or subtracts the switch's value from current_voltage. It
		// also cross-fades the switch's "on" or "off" animation.
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetSlice(switchInfo, string.Empty, new object[] {"on"})))
		{
			Boo.Lang.Runtime.RuntimeServices.SetSlice(switchInfo, string.Empty, new object[] {"on", false});
			this.current_voltage -= Boo.Lang.Runtime.RuntimeServices.UnboxInt32( Boo.Lang.Runtime.RuntimeServices.GetSlice(switchInfo, string.Empty, new object[] {"value"}));
			UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetSlice(switchInfo, string.Empty, new object[] {"animations"}), "CrossFade", new object[] {"off"}, typeof(MonoBehaviour));
		}
		else
		{
			Boo.Lang.Runtime.RuntimeServices.SetSlice(switchInfo, string.Empty, new object[] {"on", true});
			this.current_voltage += Boo.Lang.Runtime.RuntimeServices.UnboxInt32( Boo.Lang.Runtime.RuntimeServices.GetSlice(switchInfo, string.Empty, new object[] {"value"}));
			UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetSlice(switchInfo, string.Empty, new object[] {"animations"}), "CrossFade", new object[] {"on"}, typeof(MonoBehaviour));
		}
	}

	public virtual void PrintSolution()
	{
		string output = string.Empty;
		output = Boo.Lang.Runtime.RuntimeServices.op_Addition(output, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(" Target Voltage: ", this.target), "\n"));
		output = Boo.Lang.Runtime.RuntimeServices.op_Addition(output, "------------------\n");
		for (int i = 0; i < this.num_switches; i++)
		{
			// Each line shows a switch's value, and answer switches get a star.
			output = (string)Boo.Lang.Runtime.RuntimeServices.Coerce( Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", output,  Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(" Switch ", (i + 1)), ": "), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.switches[i], string.Empty, new object[] {"value"}))), typeof(string));
			if (Boo.Lang.Runtime.RuntimeServices.ToBool( Boo.Lang.Runtime.RuntimeServices.GetSlice(this.switches[i], string.Empty, new object[] {"used"})))
			{
				output = Boo.Lang.Runtime.RuntimeServices.op_Addition(output, " *");
			}
			output = Boo.Lang.Runtime.RuntimeServices.op_Addition(output, "\n");
		}
		output = Boo.Lang.Runtime.RuntimeServices.op_Addition(output, "\n Starred switches sum to target voltage.\n");
		Debug.Log(output);
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp("1"))
		{
			this.ToggleSwitch(1);
		}
		if (Input.GetKeyUp("2"))
		{
			this.ToggleSwitch(2);
		}
		if (Input.GetKeyUp("3"))
		{
			this.ToggleSwitch(3);
		}
		if (Input.GetKeyUp("4"))
		{
			this.ToggleSwitch(4);
		}
		if (Input.GetKeyUp("5"))
		{
			this.ToggleSwitch(5);
		}
		// Key 6 rebuilds the puzzle, its switches all off and the voltage back at 0.
		if (Input.GetKeyUp("6"))
		{
			this.InitializeSwitches(this.GenerateSolution());
			this.PrintSolution();
		}
	}

	public virtual void Main()
	{
	}
}
#pragma warning restore 168
#pragma warning restore 219
