using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Test helper: the server stand-in on a free loopback port with a temp copy of the replies, and the player loop.
/// </summary>
public static class TestGame
{
	static string sReplies;
	static string sUrl;

	public static void Boot()
	{
		if (sReplies == null)
		{
			sReplies = Path.Combine(Path.GetTempPath(), "game-replies-" + Guid.NewGuid().ToString("N"));
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			sUrl = "http://127.0.0.1:" + port + "/";
			GameServer.Server.Start(port, sReplies);
		}
		if (Directory.Exists(sReplies))
		{
			Directory.Delete(sReplies, true);
		}
		Directory.CreateDirectory(sReplies);
		foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "replies")))
		{
			File.Copy(f, Path.Combine(sReplies, Path.GetFileName(f)));
		}
		KConnectPanel.sServerUrl = sUrl;
	}

	public static void Load(string scene)
	{
		Engine.Reset();
		Engine.LoadScene(scene);
		Engine.Frames(3);
	}

	public static void Frames(int n)
	{
		Engine.Frames(n);
	}

	// Steps frames until cond holds; sleeps a little each frame so server replies can arrive.
	public static void RunUntil(Func<bool> cond, int maxFrames = 400)
	{
		for (int i = 0; i < maxFrames && !cond(); i++)
		{
			Engine.Frame();
			Thread.Sleep(5);
		}
		Assert.True(cond(), "condition not met within " + maxFrames + " frames");
	}

	public static GameObject Find(string path)
	{
		GameObject go = Engine.Find(path);
		Assert.True(go != null, "not found: " + path);
		return go;
	}

	public static void Click(string path)
	{
		Assert.True(UICamera.Click(Find(path)), "click refused: " + path);
	}

	public static void SetReply(string action, string json)
	{
		File.WriteAllText(Path.Combine(sReplies, action + ".json"), json);
	}
}
