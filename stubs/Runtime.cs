// Small working replacement for the runtime libraries that compiled UnityScript calls: Boo's
// RuntimeServices and UnityScript.Lang.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object GetProperty(object target, string name)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}

		public static object SetProperty(object target, string name, object value)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			if (property != null)
			{
				property.SetValue(target, value);
			}
			else
			{
				target.GetType().GetField(name).SetValue(target, value);
			}
			return value;
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			Type[] types = { lhs.GetType(), rhs.GetType() };
			// Only operator methods are looked up here. Boo's runtime also computes built-in
			// numeric operands, which have no such methods.
			MethodInfo method = types[0].GetMethod(operatorName, types) ?? types[1].GetMethod(operatorName, types);
			return method.Invoke(null, new[] { lhs, rhs });
		}
	}
}

namespace UnityScript.Lang
{
	public class Array : List<object>
	{
		public Array(object[] items) : base(items)
		{
		}

		public int length => Count;
	}

	public static class UnityRuntimeServices
	{
		public class ValueTypeChange
		{
			internal object target, value;

			internal string member;
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			public MemberValueTypeChange(object target, string member, object value)
			{
				this.target = target;
				this.member = member;
				this.value = value;
			}
		}

		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
			{
				if (change.value is ValueType)
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(change.target, change.member, change.value);
				}
			}
		}
	}
}
