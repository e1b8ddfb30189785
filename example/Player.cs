// Does the Unity player's part and no more: loads the scene that Json.cs looks up, starts Json
// and runs its frames in real time, then prints the scene's objects.
using System;
using System.Threading;
using UnityEngine;

public static class Player {
	static void Placeholder(GameObject target, string name) {
		target.name = name;
		target.renderer.material = new Material { name = name };
	}

	public static void LoadScene() {
		GameObject.scene.Clear();
		Placeholder(GameObject.CreatePrimitive(PrimitiveType.Cube), "GreenCube");
		Placeholder(GameObject.CreatePrimitive(PrimitiveType.Cube), "RedCube");
		GameObject text = new GameObject("New Text");
		((TextMesh)text.AddComponent("TextMesh")).font = new Font();
		text.AddComponent("MeshRenderer");
		Placeholder(text, "New Text");
	}

	public static void Main(string[] args) {
		LoadScene();
		Json board = new Json();
		board.Start();
		float seconds = args.Length > 0 ? float.Parse(args[0]) : 12;
		DateTime start = DateTime.Now;
		while (Time.time < seconds) {
			Thread.Sleep(20);
			float now = (float)(DateTime.Now - start).TotalSeconds;
			Time.deltaTime = now - Time.time;
			Time.time = now;
			board.Update();
		}
		foreach (GameObject item in GameObject.scene) {
			TextMesh label = (TextMesh)item.GetComponent("TextMesh");
			Console.WriteLine(item.name + " " + item.transform.position + " " + item.transform.eulerAngles + " " + item.transform.localScale + " " + item.renderer.material.name + (label != null ? " " + label.text : ""));
		}
	}
}
