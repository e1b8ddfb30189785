// Plain stand-in for the Unity engine: only the members that Json.cs and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine {
	public class Component {
		internal GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Runs the coroutine to its end at once, unlike Unity, which resumes it across frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) {
			}
		}
	}

	public enum PrimitiveType { Cube }

	public class GameObject {
		public static List<GameObject> scene = new List<GameObject>();
		public string name;
		public Transform transform = new Transform();
		List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public Renderer renderer { get { return (Renderer)components.Find(c => c is Renderer); } }

		public Component AddComponent(string className) {
			if (GetComponent(className) != null) {
				return null;
			}
			Component component = (Component)Activator.CreateInstance(Type.GetType("UnityEngine." + className));
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(string className) {
			return components.Find(c => c.GetType().Name == className);
		}

		public static GameObject Find(string name) {
			return scene.Find(o => o.name == name);
		}

		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject cube = new GameObject("Cube");
			cube.AddComponent("MeshRenderer");
			return cube;
		}
	}

	public class Transform {
		public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);

		public void Rotate(float x, float y, float z) {
			eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class MeshRenderer : Renderer {
	}

	public class Material {
		public string name;
	}

	public class Font {
	}

	public class TextMesh : Component {
		public string text;
		public Font font;
		public int fontSize;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WWW {
		public string text, error;

		/// <summary>
		/// Blocks until the download finishes, unlike Unity, which downloads in the background.
		/// </summary>
		public WWW(string url) {
			using (HttpClient client = new HttpClient()) {
				try {
					text = client.GetStringAsync(url).Result;
				} catch (AggregateException failure) {
					error = failure.InnerException.Message;
				}
			}
		}
	}

	public class AndroidJavaObject {
	}
}
