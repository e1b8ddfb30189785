// Plain stand-in for the UnityScript compiler and evaluator: only the members that Json.cs calls.
// Eval reads the JSON text that Json.cs hands it as UnityScript reads an object literal; it compiles nothing else.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityScript {
	public class UnityScriptCompiler {
	}
}

namespace UnityScript.Scripting {
	public interface IEvaluationDomainProvider {
		EvaluationDomain GetEvaluationDomain();
		string[] GetImports();
		Assembly[] GetAssemblyReferences();
	}

	public class EvaluationDomain {
	}

	public class EvaluationContext {
		public EvaluationContext() {
		}

		public EvaluationContext(IEvaluationDomainProvider provider) {
		}
	}

	public static class Evaluator {
		public static object Eval(EvaluationContext context, string code) {
			using (JsonDocument document = JsonDocument.Parse(code)) {
				return Value(document.RootElement);
			}
		}

		static object Value(JsonElement element) {
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				Hashtable hash = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject()) {
					hash[property.Name] = Value(property.Value);
				}
				return hash;
			case JsonValueKind.Array:
				List<object> items = new List<object>();
				foreach (JsonElement item in element.EnumerateArray()) {
					items.Add(Value(item));
				}
				return items.ToArray();
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return element.GetBoolean();
			}
			return null;
		}
	}
}

namespace UnityScript.Lang {
	public static class UnityRuntimeServices {
		public static object GetProperty(object target, string name) {
			if (name != "length") {
				throw new NotSupportedException(name);
			}
			return ((Array)target).Length;
		}
	}
}
