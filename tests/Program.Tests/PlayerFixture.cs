// The tests' player: the web API replacement on a free loopback port, a working folder whose StreamingAssets point at
// it, and the start's host with its scenes, as `dotnet run --project start` joins them.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
	public sealed class PlayerFixture : IDisposable
	{
		public readonly WebApplication Server;
		public readonly string BaseUrl;
		public readonly string Folder;
		public readonly Host Host;

		public PlayerFixture()
		{
			string repo = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(repo, "StreamingAssets", "selvito.txt"))) repo = Path.GetDirectoryName(repo);
			Folder = Path.Combine(Path.GetTempPath(), "planner-tests-" + Guid.NewGuid().ToString("N"));
			string assets = Path.Combine(Folder, "StreamingAssets");
			Directory.CreateDirectory(assets);
			foreach (string f in Directory.GetFiles(Path.Combine(repo, "StreamingAssets"))) File.Copy(f, Path.Combine(assets, Path.GetFileName(f)));
			Server = ApiServer.ApiApp.Build(new[] { "--urls", "http://127.0.0.1:0", "--catalogue", Path.Combine(assets, "index.xml") });
			Server.StartAsync().GetAwaiter().GetResult();
			BaseUrl = Server.Urls.First() + "/";
			File.WriteAllText(Path.Combine(assets, "selvito.txt"), BaseUrl);
			// The catalogue's URLs name the default server address: the copy names this one.
			foreach (string f in new[] { "index.xml", "favIndex.xml" }.Select(n => Path.Combine(assets, n)).Where(File.Exists))
				File.WriteAllText(f, File.ReadAllText(f).Replace("http://127.0.0.1:5080/", BaseUrl));
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Folder, "persistent"));
			Directory.SetCurrentDirectory(Folder);
			Host = Host.Boot();
		}

		/// <summary>Forgets the kept session and opens scene 0 again, as a fresh start of the program does.</summary>
		public void Restart()
		{
			PlayerPrefs.DeleteAll();
			Input.Host_ReleaseAll();
			Player.LoadScene(0);
			Host.Frames(1);
		}

		/// <summary>Runs the host's commands, one a line.</summary>
		public void Run(params string[] commands)
		{
			foreach (string c in commands) Host.Run(c);
		}

		public string Screen(string path = "") { return Host.Show(path); }

		public void Dispose()
		{
			Server.StopAsync().GetAwaiter().GetResult();
		}
	}

	[CollectionDefinition("player")]
	public class PlayerCollection : ICollectionFixture<PlayerFixture> { }
}
