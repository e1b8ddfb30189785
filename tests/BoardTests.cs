/*
 * Tests Json against a local python3 jenkins.py process, which is given the jobs file and a free
 * port; all HttpClient traffic is routed through it. Scene and Time are static, so the constructor
 * reloads the player's scene and zeroes the clock before each test. Tests drive Start and Update
 * with hand-set Time values and check positions, materials and rotations.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class BoardTests : IDisposable {
	static readonly string[] names = {"good", "building", "broken", "failing", "stopped", "new"};
	string jobs = Path.GetTempFileName();
	Process jenkins;
	Json board = new Json();

	public BoardTests() {
		// Port 0 lets the OS pick a free port; the listener is stopped so the server process can
		// bind it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		WriteJobs("red", "");
		jenkins = Process.Start("python3", "jenkins.py " + jobs + " " + port);
		// Polls until a connect succeeds, failing instead if the server process has exited.
		for (bool up = false; !up; ) {
			try {
				new TcpClient("127.0.0.1", port).Close();
				up = true;
			} catch (SocketException) {
				Assert.False(jenkins.HasExited);
				System.Threading.Thread.Sleep(50);
			}
		}
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		Player.LoadScene();
		Time.time = 0;
	}

	public void Dispose() {
		jenkins.Kill();
		File.Delete(jobs);
	}

	void WriteJobs(string brokenColor, string added) {
		// Six jobs in names order; only broken's color varies, new has no color, and added splices
		// in extra entries.
		File.WriteAllText(jobs, "{\"jobs\": [{\"name\": \"good\", \"color\": \"blue\"}, {\"name\": \"building\", \"color\": \"blue_anime\"}, {\"name\": \"broken\", \"color\": \"" + brokenColor + "\"}, {\"name\": \"failing\", \"color\": \"red_anime\"}, {\"name\": \"stopped\", \"color\": \"aborted_anime\"}, {\"name\": \"new\"}" + added + "]}");
	}

	static Material MaterialOf(string name) {
		return GameObject.Find(name).renderer.material;
	}

	[Fact]
	public void StartLaysOutOneLabelledCubePerJob() {
		board.Start();
		TextMesh newText = (TextMesh)GameObject.Find("New Text").GetComponent("TextMesh");
		for (int i = 0; i < names.Length; i++) {
			GameObject cube = GameObject.Find(names[i]);
			GameObject label = GameObject.Find(names[i] + "_text");
			TextMesh text = (TextMesh)label.GetComponent("TextMesh");
			// Four per row, 8 apart: i = 5 (new) gives x = -13 + 8 = -5, y = 6 - 2 = 4.
			float x = -13 + 8 * (i % 4), y = 6 - 2 * (i / 4);
			Assert.Equal(new Vector3(x, y, 0), cube.transform.position);
			Assert.Equal(new Vector3(7, 1, 1), cube.transform.localScale);
			// Only good (blue) and building (blue_anime) are green.
			Assert.Equal(i < 2 ? MaterialOf("GreenCube") : MaterialOf("RedCube"), cube.renderer.material);
			Assert.Equal(new Vector3(x - 2.5f, y, 0), label.transform.position);
			Assert.Equal(new Vector3(0.01f, 0.01f, 0.01f), label.transform.localScale);
			Assert.Equal(names[i], text.text);
			Assert.Same(newText.font, text.font);
			Assert.Equal(300, text.fontSize);
			Assert.Same(MaterialOf("New Text"), label.renderer.material);
		}
	}

	[Fact]
	public void UpdateSpinsRunningBuilds() {
		board.Start();
		// Running jobs (colors ending _anime) turn 30 degrees in 0.5 seconds.
		Time.deltaTime = 0.5f;
		board.Update();
		foreach (string name in names) {
			bool running = name == "building" || name == "failing" || name == "stopped";
			Assert.Equal(new Vector3(running ? 30 : 0, 0, 0), GameObject.Find(name).transform.eulerAngles);
		}
	}

	void UpdateAt(float time, string brokenMaterial) {
		Time.time = time;
		board.Update();
		// Materials are compared by reference, so the board must assign the scene's shared ones.
		Assert.Same(MaterialOf(brokenMaterial), MaterialOf("broken"));
	}

	[Fact]
	public void UpdateRefreshesEveryFiveSeconds() {
		board.Start();
		WriteJobs("blue", ", {\"name\": \"added\"}");
		// At 5 seconds the rewritten file is not yet shown; by 5.5 it is.
		UpdateAt(5, "RedCube");
		UpdateAt(5.5f, "GreenCube");
		Assert.Single(GameObject.scene.FindAll(o => o.name == "broken"));
		// added is seventh, i = 6: x = -13 + 16 = 3, its label 2.5 further left.
		Assert.Equal(new Vector3(3, 4, 0), GameObject.Find("added").transform.position);
		Assert.Equal(new Vector3(0.5f, 4, 0), GameObject.Find("added_text").transform.position);
		WriteJobs("red", "");
		// 10.5 is exactly five seconds after the 5.5 reload and keeps green; 10.6 reloads.
		UpdateAt(10.5f, "GreenCube");
		UpdateAt(10.6f, "RedCube");
	}

	[Fact]
	public void UpdateRetriesAFailedLoad() {
		File.Delete(jobs);
		board.Start();
		board.Update();
		WriteJobs("red", "");
		UpdateAt(5.5f, "RedCube");
	}
}
