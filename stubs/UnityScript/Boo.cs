// Stand-in for Boo.Lang and Boo.Lang.Runtime (UnityScript's runtime, not rebuilt): the dynamic-typing helpers the decompiled scripts call.
using System;
using System.Reflection;

namespace Boo.Lang
{
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute
	{
	}

	public static class Builtins
	{
		public static void print(object o)
		{
			Console.WriteLine(o);
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs))
			{
				return true;
			}
			MethodInfo op = FindEquality(lhs, rhs);
			if (op != null)
			{
				return (bool)op.Invoke(null, new[] { lhs, rhs });
			}
			op = FindEquality(rhs, lhs);
			if (op != null)
			{
				return (bool)op.Invoke(null, new[] { rhs, lhs });
			}
			if (lhs == null || rhs == null)
			{
				return false;
			}
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			return lhs.Equals(rhs);
		}

		static MethodInfo FindEquality(object owner, object other)
		{
			if (owner == null)
			{
				return null;
			}
			foreach (MethodInfo m in owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
			{
				if (m.Name != "op_Equality")
				{
					continue;
				}
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 2 && p[0].ParameterType.IsInstanceOfType(owner) && Accepts(p[1].ParameterType, other))
				{
					return m;
				}
			}
			return null;
		}

		static bool Accepts(Type type, object value)
		{
			return value == null ? !type.IsValueType : type.IsInstanceOfType(value);
		}

		static bool IsNumber(object o)
		{
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			foreach (Type t in new[] { value.GetType(), toType })
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType
						&& m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
					{
						return m.Invoke(null, new[] { value });
					}
				}
			}
			if (value is IConvertible && (toType.IsPrimitive || toType == typeof(decimal) || toType == typeof(string)))
			{
				return Convert.ChangeType(value, toType, System.Globalization.CultureInfo.InvariantCulture);
			}
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
		}
	}
}
