using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's state is shared, so the tests run one at a time, each from an empty scene and
/// empty prefs, with what the game prints in log.
/// </summary>
public abstract class GameTest
{
	static TcpListener server = new TcpListener(IPAddress.Loopback, 0);

	/// <summary>What the banner feed answers; null drops the connection unanswered.</summary>
	protected static string feed;

	protected StringWriter log = new StringWriter();

	static GameTest()
	{
		// The feed is reached through the proxy setting at this test's own server, never its real host.
		server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://" + server.LocalEndpoint);
		new Thread(Serve) { IsBackground = true }.Start();
	}

	static void Serve()
	{
		while(true)
		{
			using(TcpClient client = server.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				stream.Read(new byte[8192]);
				if(feed != null)
				{
					stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + feed.Length + "\r\nConnection: close\r\n\r\n" + feed));
				}
			}
		}
	}

	protected GameTest()
	{
		Engine.Reset();
		feed = null;
		Console.SetOut(log);
	}

	protected static void Boot(RuntimePlatform platform = RuntimePlatform.Android, int width = 1024)
	{
		Program.Boot(platform, width);
	}

	protected static void Open(string level)
	{
		Engine.Load(level);
		Engine.Frame(Program.Step);
	}

	protected static void Type(params string[] lines)
	{
		foreach(string line in lines)
		{
			Program.Command(line);
		}
	}

	/// <summary>Plays frames in real time until done, for the feed's HTTP request.</summary>
	protected static void Until(Func<bool> done)
	{
		for(int i = 0; i < 500 && !done(); i++)
		{
			Thread.Sleep(10);
			Engine.Frame(Program.Step);
		}
	}

	/// <summary>The active object of that name, or else the first of that name.</summary>
	protected static GameObject Obj(string name)
	{
		return Engine.objects.Find(o => o.name == name && o.active) ?? Engine.objects.Find(o => o.name == name);
	}

	protected static int Pref(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
}

public class LaunchTests : GameTest
{
	[Fact]
	public void LaunchResetsThePrefsAndLoadsHome()
	{
		PlayerPrefs.SetInt(GameSettings.IS_FINAL, 1);
		PlayerPrefs.SetInt(GameSettings.SOUND, 0);
		PlayerPrefs.SetInt(GameSettings.SELECTED_VEHICLE, 2);
		PlayerPrefs.SetInt(GameSettings.SELECTED_PERS, 3);
		Boot();
		Assert.Equal(new[] { 0, 1, 0, 0 }, new[] { Pref(GameSettings.IS_FINAL), Pref(GameSettings.SOUND), Pref(GameSettings.SELECTED_VEHICLE), Pref(GameSettings.SELECTED_PERS) });
		Assert.Equal("home", Engine.level);
	}
}
