/*
 * Runs each test against its own ScoreServer on a free loopback port, with HIGHSCORES_URL set to
 * that server's address. Dispose stops the server and clears the variable. xUnit creates a new
 * instance for each test, so each test starts with an empty score list.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class HighScoresTests : IDisposable {
	readonly ScoreServer server;
	readonly string url;

	public HighScoresTests() {
		// Port 0 lets the system choose a free port, and the probe is stopped so that the server
		// can bind that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new ScoreServer(port);
		url = $"http://127.0.0.1:{port}/scores/highnoon.php";
		Environment.SetEnvironmentVariable("HIGHSCORES_URL", url);
	}

	public void Dispose() {
		server.Stop();
		Environment.SetEnvironmentVariable("HIGHSCORES_URL", null);
	}

	[Fact]
	public void TheLocalListShowsThisDevicesScoresAndTheOtherButtonTheGlobalOnes() {
		// Rows are added straight to the server before the scene starts, and Doc's row goes under
		// a different id.
		new WWW(url + "?method=add&score=900&lvl=4&name=Doc&id=elsewhere");
		new WWW(url + "?method=add&score=300&lvl=2&name=Kid&id=" + SystemInfo.deviceUniqueIdentifier);
		Driver.Start("hs");
		Assert.True(Driver.Shows("LOADING..."));
		Driver.Wait(0.1f);
		Assert.True(Driver.Shows("\"Kid\""));
		Assert.False(Driver.Shows("\"Doc\""));
		Driver.Click(600, 100);
		Driver.Wait(0.1f);
		Assert.True(Driver.Shows("\"Doc\""));
		// Doc (900) comes before Kid (300) because the server lists the best score first.
		Assert.True(Engine.gui.FindIndex(g => g.text == "\"Doc\"") < Engine.gui.FindIndex(g => g.text == "\"Kid\""));
		Driver.Click(100, 400);
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void WithNoServerItSaysItCouldNotConnect() {
		// The server is stopped before the scene loads, so its request cannot connect.
		server.Stop();
		Driver.Start("hs");
		Driver.Wait(0.1f);
		Assert.True(Driver.Shows("\"Could not\""));
	}

	[Fact]
	public void APendingScoreIsUploadedOnceWithItsNameEncodedAndDecodedBack() {
		const string name = "Jo Bo! $&,.? #1+=50% é";
		Driver.Start("splash");
		var gm = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		gm.SetInfo(1234, 5, name);
		Application.LoadLevel("hs");
		Driver.Wait(0.2f);
		Assert.True(Driver.Shows($"\"{name}\""));
		Assert.True(Driver.Shows("\"1234\""));
		// The first three tab-separated fields must give back the name, score and level exactly.
		Assert.Equal($"{name}\t1234\t5", string.Join("\t", new WWW(url + "?method=retrieve").text.Split('\t'), 0, 3));
		Assert.Equal(name, PlayerPrefs.GetString("Player Name"));
		Assert.Equal(-1, gm.GetScore());
		Application.LoadLevel("hs");
		Driver.Wait(0.2f);
		// The second visit uploads nothing, since the pending score is now −1, so the server still
		// holds one row.
		Assert.Single(new WWW(url + "?method=retrieve").text.Trim().Split('\n'));
	}
}
