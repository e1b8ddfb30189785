// Plain stand-in for the UnityScript compiler and evaluator: only the members that Json.cs calls.
using System;
using System.Reflection;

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
}

namespace UnityScript.Lang {
	public static class UnityRuntimeServices {
		public static object GetProperty(object target, string name) {
			// Only an array's length works here; other names throw, unlike UnityScript.
			if (name != "length") {
				throw new NotSupportedException(name);
			}
			return ((Array)target).Length;
		}
	}
}
