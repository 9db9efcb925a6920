// Stand-in for the UnityScript runtime (UnityScript.Lang, UnityScript.Scripting) that scripts
// converted from UnityScript call: late-bound calls with overload choice and implicit conversions,
// the dynamic Array, string length, and Eval of a member name.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// Calls target.name(args), or a static method when target is a Type, choosing the overload
		// whose parameters take the arguments best: exact type, then assignable, then converted.
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			if (target == null) throw new NullReferenceException("Invoke of " + name + " on null");
			Type type = target as Type ?? target.GetType();
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target is Type ? BindingFlags.Static : BindingFlags.Instance);
			MethodInfo best = null;
			int bestScore = -1;
			foreach (MethodInfo m in type.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length == args.Length))
			{
				int score = 0;
				foreach (var (p, a) in m.GetParameters().Zip(args, (p, a) => (p.ParameterType, a)))
				{
					int s = a == null ? (p.IsValueType ? -100 : 1) : p == a.GetType() ? 3 : p.IsInstanceOfType(a) ? 2 : Convertible(a, p) ? 0 : -100;
					score += s;
				}
				if (score > bestScore) { best = m; bestScore = score; }
			}
			if (best == null || bestScore < 0) throw new MissingMethodException(type.Name, name);
			object[] converted = best.GetParameters().Zip(args, (p, a) => Boo.Lang.Runtime.RuntimeServices.Coerce(a, p.ParameterType)).ToArray();
			return best.Invoke(target is Type ? null : target, converted);
		}

		private static bool Convertible(object a, Type p) =>
			p.GetMethods(BindingFlags.Public | BindingFlags.Static).Any(m => m.Name == "op_Implicit" && m.ReturnType == p && m.GetParameters()[0].ParameterType.IsInstanceOfType(a))
			|| (a is IConvertible && typeof(IConvertible).IsAssignableFrom(p) && !(a is string) && p != typeof(string));

		public static IEnumerator GetEnumerator(object collection) => ((IEnumerable)collection).GetEnumerator();

		// Writes a changed loop variable back into the collection; nothing to do for read-only loops.
		public static void Update(IEnumerator enumerator, object value) { }
	}

	// A list that grows when an index past its end is set.
	public class Array : ArrayList
	{
		public Array() { }
		public Array(params object[] items) : base(items) { }
		public int length => Count;
		public override object this[int index]
		{
			get => base[index];
			set
			{
				while (Count <= index) Add(null);
				base[index] = value;
			}
		}
	}

	public static class Extensions
	{
		public static int get_length(string s) => s.Length;
	}
}

namespace UnityScript.Scripting
{
	public interface IEvaluationDomainProvider
	{
		EvaluationDomain GetEvaluationDomain();
		string[] GetImports();
	}

	public class EvaluationDomain { }

	public class EvaluationContext
	{
		public readonly IEvaluationDomainProvider ScriptContainer;
		public EvaluationContext(IEvaluationDomainProvider container) { ScriptContainer = container; }
	}

	public static class Evaluator
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Evaluates an expression that names a member of the context or of its script.
		public static object Eval(EvaluationContext context, string code)
		{
			string name = code.Trim();
			foreach (object scope in new object[] { context, context.ScriptContainer })
			{
				FieldInfo f = scope.GetType().GetField(name, Members);
				if (f != null) return f.GetValue(scope);
				PropertyInfo p = scope.GetType().GetProperty(name, Members);
				if (p != null) return p.GetValue(scope);
			}
			throw new MissingMemberException(context.ScriptContainer.GetType().Name, name);
		}
	}
}
