/*
 * Loads a JSON job list from a fixed URL every five seconds and shows each job as a cube with a
 * text label in the scene. Start and Update launch the load_jenkins_data coroutine. That coroutine
 * fetches the text, turns it into a Hashtable tree with parse_json, stores the tree in
 * jenkins_data and calls handle_jenkins_data to build or restyle the objects. Update then spins
 * any cube whose job "color" ends in "_anime". Cubes and labels are found again by job name, so
 * each refresh reuses them rather than duplicating them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text.Json;

/// <summary>
/// Also serves as a UnityScript evaluation-domain provider, supplying a lazily created domain, an
/// import list and assembly references.
/// </summary>
[System.Serializable]
public class Json : MonoBehaviour, UnityScript.Scripting.IEvaluationDomainProvider {
	/// <summary>
	/// Holds the Time.time after which the next refresh starts. It is typed object, so the
	/// comparison in Update goes through the Boo runtime's dynamic operator.
	/// </summary>
	public object next_update;
	/// <summary>
	/// Stays null until the first successful load; after that it is the parsed root Hashtable,
	/// whose "jobs" entry is an object[] of per-job Hashtables.
	/// </summary>
	public object jenkins_data;
	
	/// <summary>
	/// Sets the first refresh to happen five seconds after load, on top of this immediate fetch.
	/// </summary>
	public virtual void Start () {
		next_update = 5;
		StartCoroutine(load_jenkins_data());
	}
	
	public virtual void Update () {
		// The null check stops the loop before any data has arrived. Each pass looks up the job's
		// cube by its "name".
		for (int i = 0; jenkins_data != null && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityScript.Lang.UnityRuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "length"))); i++) {
			if (((Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"color"}), "blue_anime") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"color"}), "red_anime")) || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"color"}), "aborted_anime"))) {
				GameObject jenkins_build = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"name"}) as string);
				if (jenkins_build != null) {
					// Spins at 60 degrees per second about the local x axis, scaled by frame time
					// so the speed does not depend on frame rate.
					jenkins_build.transform.Rotate((60 * Time.deltaTime), 0, 0);
				}
			}
		}
		// For example, at Time.time 5.1 with next_update 5, the next refresh is set to 10.1 and a
		// new fetch starts.
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Time.time, next_update))) {
			next_update = (Time.time + 5);
			Debug.Log("Refreshing Data");
			StartCoroutine(load_jenkins_data());
		}
	}
	
	/// <summary>
	/// Holds the per-call URL and request so the coroutine's state lives in one object.
	/// </summary>
	[System.Serializable]
	public class LoadJenkinsDataContext : UnityScript.Scripting.EvaluationContext {
		public string url;
		
		public UnityEngine.WWW www;
		
		public LoadJenkinsDataContext(UnityScript.Scripting.IEvaluationDomainProvider container) : 
				base(container) {
		}
		
		public LoadJenkinsDataContext() {
		}
	}

	/// <summary>
	/// If the request reports an error, the coroutine exits and the previous jenkins_data and scene
	/// objects stay unchanged.
	/// </summary>
	public virtual System.Collections.IEnumerator load_jenkins_data() {
		Json.LoadJenkinsDataContext context = new Json.LoadJenkinsDataContext(this);
		context.url = "http://ci.example:8080/api/json";
		context.www = new WWW(context.url);
		yield return context.www;
		if (context.www.error != null) {
			yield break;
		}
		// Malformed response text makes JsonSerializer.Deserialize throw, which ends this
		// coroutine before the assignment.
		this.jenkins_data = parse_json(JsonSerializer.Deserialize<JsonElement>(context.www.text));
		handle_jenkins_data();
	}
	
	/// <summary>
	/// Recursively converts a JsonElement into Hashtable, object[], string, double or bool. Every
	/// number becomes a double, and null or undefined values become null.
	/// </summary>
	public static object parse_json(JsonElement element) {
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			Hashtable hash = new Hashtable();
			foreach (JsonProperty property in element.EnumerateObject()) {
				hash[property.Name] = parse_json(property.Value);
			}
			return hash;
		case JsonValueKind.Array:
			ArrayList items = new ArrayList();
			foreach (JsonElement item in element.EnumerateArray()) {
				items.Add(parse_json(item));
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
	
	/// <summary>
	/// Lays jobs out in rows of four. x goes -13, -5, 3, 11, and the next step to 19 fails the x
	/// &lt; 14 test, so x resets to -13 and y drops from 6 to 4. The scene must already contain
	/// objects named "New Text", "GreenCube" and "RedCube", because their font and materials are
	/// copied from them.
	/// </summary>
	public virtual void handle_jenkins_data () {
		var x = -13;
		var y = 6;
		var original_x = x;
		var offset = 8;
		var next_line = -2;
		for (int i = 0; Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityScript.Lang.UnityRuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "length"))); i++) {
			var build_name = Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"name"});
			var build_go = GameObject.Find(build_name as string);
			// An existing object with the job's name is reused, so repeated refreshes restyle the
			// cube instead of adding another one.
			if (build_go == null) {
				build_go = GameObject.CreatePrimitive(PrimitiveType.Cube);
			}
			build_go.name = (Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"name"}) as string);
			build_go.transform.localScale = new Vector3(7, 1, 1);
			// Labels are found by the job name plus "_text" and are created with a TextMesh only
			// when that lookup fails.
			var jenkins_build_text = GameObject.Find(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"name"}) + "_text");
			if (jenkins_build_text == null) {
				jenkins_build_text = new GameObject("MyText");
				jenkins_build_text.name = (Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"name"}) + "_text");
				jenkins_build_text.AddComponent("TextMesh");
			}
			TextMesh jenkins_build_text_3d = (TextMesh)(jenkins_build_text.GetComponent("TextMesh"));
			jenkins_build_text_3d.text = Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"name"}) as string;
			jenkins_build_text_3d.font = ((TextMesh)GameObject.Find("New Text").GetComponent("TextMesh")).font;
			jenkins_build_text_3d.fontSize = 300;
			// Pairs with font size 300, so the glyphs are large but scaled down to scene size.
			jenkins_build_text.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			jenkins_build_text.AddComponent("MeshRenderer");
			jenkins_build_text.renderer.material = GameObject.Find("New Text").renderer.material;
			// Only "blue" and "blue_anime" get the green material; every other color, including
			// the aborted and red states, gets red.
			if ((Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"color"}), "blue") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "", new object[]{i}), "", new object[]{"color"}), "blue_anime"))) {
				build_go.renderer.material = GameObject.Find("GreenCube").renderer.material;
			} else {
				build_go.renderer.material = GameObject.Find("RedCube").renderer.material;
			}
	        if ((x < 14)) {
				build_go.transform.position = new Vector3(x, y, 0);
				// The label is placed 2.5 units left of the cube's centre, on the same row.
				jenkins_build_text_3d.transform.position = new Vector3((x - 2.5f), y, 0);
				x = (x + offset);
			} else {
				x = original_x;
				y = (y + next_line);
				build_go.transform.position = new Vector3(x, y, 0);
				jenkins_build_text_3d.transform.position = new Vector3((x - 2.5f), y, 0);
				x = (x + offset);
			}
		}
	}
	
	private UnityScript.Scripting.EvaluationDomain evaluation_domain;
	
	public virtual UnityScript.Scripting.EvaluationDomain GetEvaluationDomain() {
		// Creates the domain on first request and returns the same instance afterwards.
		return (evaluation_domain ?? (evaluation_domain = new UnityScript.Scripting.EvaluationDomain()));
	}
	
	public virtual void Main() {
	}
	
	public virtual string[] GetImports() {
		return new string[] {"UnityEngine", "System.Collections", "UnityEditor"};
	}
	
	public virtual System.Reflection.Assembly[] GetAssemblyReferences() {
		return EvalAssemblyReferences.Value;
	}
}

[System.Serializable]
internal class EvalAssemblyReferences {
	/// <summary>
	/// A static readonly array built once when the type is first used, so every caller of
	/// GetAssemblyReferences gets the same array.
	/// </summary>
	[System.NonSerialized]
	public static readonly System.Reflection.Assembly[] Value = new System.Reflection.Assembly[] {System.Reflection.Assembly.GetExecutingAssembly(), typeof(object).Assembly, typeof(Boo.Lang.AbstractGenerator).Assembly, typeof(UnityEngine.AndroidJavaObject).Assembly, typeof(UnityScript.UnityScriptCompiler).Assembly};
}
