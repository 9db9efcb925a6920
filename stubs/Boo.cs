// Stand-in for the Boo runtime (Boo.Lang) that scripts converted from UnityScript call: Hash, the
// duck-typing attribute and RuntimeServices' late-bound operators, members, slices and conversions.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable { }

	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

		private static bool IsNumber(object o) => o is int || o is long || o is float || o is double || o is short || o is byte;

		public static object InvokeBinaryOperator(string op, object a, object b)
		{
			if (op == "op_Addition" && (a is string || b is string)) return "" + a + b;
			// Operands other than numbers throw here in this stub, apart from string addition,
			// whereas Boo's runtime also looks for operator methods on the operand types, such as
			// Vector3's op_Addition.
			if (!IsNumber(a) || !IsNumber(b))
				throw new InvalidOperationException(op + " is not defined for " + a?.GetType().Name + " and " + b?.GetType().Name);
			bool integral = !(a is float || a is double || b is float || b is double);
			bool wide = a is double || b is double || a is long || b is long;
			if (integral)
			{
				long x = Convert.ToInt64(a), y = Convert.ToInt64(b);
				switch (op)
				{
					case "op_Addition": return Narrow(x + y, wide);
					case "op_Subtraction": return Narrow(x - y, wide);
					case "op_Multiply": return Narrow(x * y, wide);
					case "op_Modulus": return Narrow(x % y, wide);
				}
			}
			else
			{
				double x = Convert.ToDouble(a), y = Convert.ToDouble(b);
				object r = null;
				switch (op)
				{
					case "op_Addition": r = x + y; break;
					case "op_Subtraction": r = x - y; break;
					case "op_Multiply": r = x * y; break;
					case "op_Modulus": r = x % y; break;
				}
				if (r != null) return wide ? r : (object)(float)(double)r;
			}
			double p = Convert.ToDouble(a), q = Convert.ToDouble(b);
			switch (op)
			{
				case "op_GreaterThan": return p > q;
				case "op_LessThan": return p < q;
			}
			// Division, the bitwise operators and the or-equal comparisons reach this throw in
			// this stub, while Boo's runtime evaluates them.
			throw new InvalidOperationException("unknown operator " + op);
		}
		private static object Narrow(long v, bool wide) => wide ? (object)v : (int)v;

		public static string op_Addition(string a, string b) => a + b;
		public static string op_Addition(string a, object b) => a + b;
		public static string op_Addition(object a, string b) => a + b;

		public static bool EqualityOperator(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return Equals(a, b);
		}

		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool b) return b;
			if (o is string s) return s.Length > 0;
			if (IsNumber(o)) return Convert.ToDouble(o) != 0;
			if (o is UnityEngine.Object u) return u;
			return true;
		}

		public static float UnboxSingle(object o) => Convert.ToSingle(o);
		public static bool UnboxBoolean(object o) => o is bool b ? b : ToBool(o);
		public static int UnboxInt32(object o) => Convert.ToInt32(o);

		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			MethodInfo implicitOp = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (implicitOp != null) return implicitOp.Invoke(null, new[] { value });
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type);
			return value;
		}

		public static int NormalizeArrayIndex(Array array, int index) => index < 0 ? index + array.Length : index;

		private static object Member(object target, string name)
		{
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name, Members);
			if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(target);
			FieldInfo f = t.GetField(name, Members);
			if (f != null) return f.GetValue(target);
			throw new MissingMemberException(t.Name, name);
		}

		public static object GetProperty(object target, string name) => Member(target, name);

		// target[args], or target.name[args] when a member name is given.
		public static object GetSlice(object target, string name, object[] args)
		{
			if (!string.IsNullOrEmpty(name)) target = Member(target, name);
			object key = args[0];
			switch (target)
			{
				case Array a: return a.GetValue(NormalizeArrayIndex(a, Convert.ToInt32(key)));
				case IList l: return l[Convert.ToInt32(key)];
				case IDictionary d: return d[key];
			}
			return target.GetType().GetProperty("Item").GetValue(target, new[] { key });
		}

		public static void SetSlice(object target, string name, object[] args)
		{
			if (!string.IsNullOrEmpty(name)) target = Member(target, name);
			object key = args[0], value = args[1];
			switch (target)
			{
				case Array a: a.SetValue(value, NormalizeArrayIndex(a, Convert.ToInt32(key))); return;
				case IList l: l[Convert.ToInt32(key)] = value; return;
				case IDictionary d: d[key] = value; return;
			}
			target.GetType().GetProperty("Item").SetValue(target, value, new[] { key });
		}

		public static object Invoke(object target, string name, object[] args) =>
			UnityScript.Lang.UnityRuntimeServices.Invoke(target, name, args, typeof(object));
	}
}
