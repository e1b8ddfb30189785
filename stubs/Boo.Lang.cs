// Plain stand-in for the Boo runtime: only the members that Json.cs calls.
using System;
using System.Collections;

namespace Boo.Lang {
	public abstract class AbstractGenerator {
	}
}

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static object GetSlice(object target, string name, object[] args) {
			if (name != "") {
				System.Reflection.FieldInfo field = target.GetType().GetField(name);
				target = field != null ? field.GetValue(target) : target.GetType().GetProperty(name).GetValue(target, null);
			}
			IDictionary dictionary = target as IDictionary;
			return dictionary != null ? dictionary[args[0]] : ((IList)target)[Convert.ToInt32(args[0])];
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs) {
			double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
			if (operatorName == "op_LessThan") {
				return a < b;
			}
			if (operatorName == "op_GreaterThan") {
				return a > b;
			}
			// Only less-than and greater-than are handled here; any other operator throws, unlike
			// the Boo runtime.
			throw new NotSupportedException(operatorName);
		}

		public static bool EqualityOperator(object lhs, object rhs) {
			return Equals(lhs, rhs);
		}

		public static bool ToBool(object value) {
			return Convert.ToBoolean(value);
		}
	}
}
