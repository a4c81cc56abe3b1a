// The tests' player: the web API replacement on a free loopback port, a working folder whose StreamingAssets point at
// it, and the start's host with its scenes, as `dotnet run --project start` joins them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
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
		public readonly HttpClient Http = new HttpClient();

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

		/// <summary>What the program prints while the action runs.</summary>
		public string Logged(Action act)
		{
			StringWriter log = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(log);
			try { act(); }
			finally { Console.SetOut(console); }
			return log.ToString();
		}

		public string Logged(params string[] commands) { return Logged(() => Run(commands)); }

		/// <summary>The web API's data.</summary>
		public Store Db { get { return Server.Services.GetRequiredService<Store>(); } }

		/// <summary>Adds a design to the web API's data under a new id.</summary>
		public Design AddDesign(Design d)
		{
			lock (Db.Gate)
			{
				d.id = Db.NextDesignId();
				Db.Designs.Add(d);
				return d;
			}
		}

		static readonly float[][] Corners = { new[] { 127f, -93f }, new[] { 143f, -93f }, new[] { 143f, -81f }, new[] { 127f, -81f } };

		/// <summary>A 4 m x 3 m room (x 127..143, z -93..-81) as SaveXML.Save's point list holds it: two points a wall, 4 units a metre.</summary>
		public readonly string RoomPoints = string.Concat(Enumerable.Range(0, 8).Select(i => Corners[(i + 1) / 2 % 4])
			.Select(p => "<pointList><x>" + p[0] + "</x><y>0</y><z>" + p[1] + "</z></pointList>"));

		/// <summary>Saves a design through webservice2/saveplan as its seed XML (or the XML given) with the room in its empty
		/// point list; gives back the server's answer.</summary>
		public async Task<string> SaveRoom(int designId, string xml = null)
		{
			xml = (xml ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "designs", designId + ".xml"))).Replace("<pointList />", "<pointList>" + RoomPoints + "</pointList>");
			var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "design_id", designId.ToString() }, { "xml", xml } });
			return await (await Http.PostAsync(BaseUrl + "webservice2/saveplan", form)).Content.ReadAsStringAsync();
		}

		/// <summary>The planner on a design of alice's (id "2400": none, an empty plan), opened by the host page's message, and some frames more.</summary>
		public void OpenPlanner(string designId, int frames = 60)
		{
			Restart();
			Run("wait", "message \"Inapp Load Actions(Clone)\" confirmClicked " + designId + "|1", "wait 15", "frames " + frames);
		}

		/// <summary>A blank canvas with the old tool's room 133..139 x -92..-84 (1.5 m x 2 m), drawn click by click and
		/// closed on its first pillar.</summary>
		public Room OldRoom()
		{
			OpenPlanner("2400", 0);
			Run("click LeftToolBar/freehand_walls");
			foreach (float[] p in new[] { new[] { 133f, -92f }, new[] { 139f, -92f }, new[] { 139f, -84f }, new[] { 133f, -84f }, new[] { 133f, -92f } })
				Click(Camera.main, new Vector3(p[0], 0f, p[1]), 0, "0.##", 1, 1, 2);
			return CreateWallPillar.Rooms.Single();
		}

		/// <summary>The top view (which also hands the plan back to the pointer tool), then some frames.</summary>
		public void TopView(int wait = 5, int frames = 5)
		{
			Run("click mainCamera/RightToolBar/top_button", "wait " + wait);
			if (frames > 0) Run("frames " + frames);
		}

		/// <summary>The text of the TextMesh at a path.</summary>
		public string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

		/// <summary>"mouse X Y" on the screen point at which the camera shows a world point, X and Y in a number format.</summary>
		public string At(Camera cam, Vector3 world, string format = "F1")
		{
			Vector3 s = cam.WorldToScreenPoint(world);
			return "mouse " + s.x.ToString(format, CultureInfo.InvariantCulture) + " " + s.y.ToString(format, CultureInfo.InvariantCulture);
		}

		/// <summary>The pointer on a world point, and pressed or released there (act "down 0", "up 1", ...), then some frames.</summary>
		public void Mouse(Camera cam, Vector3 world, string act = "", int frames = 1, string format = "F1")
		{
			Run(At(cam, world, format) + (act == "" ? "" : " " + act));
			if (frames > 0) Run("frames " + frames);
		}

		// Step i of a click or a drag, with its frames (1 when none are given); -1 leaves it out.
		void Step(int[] frames, int i, Camera cam, Vector3 world, string act, string format)
		{
			int n = frames.Length == 0 ? 1 : frames[i];
			if (n >= 0) Mouse(cam, world, act, n, format);
		}

		/// <summary>A click on a world point: the pointer on it, pressed, released, with frames after each step in turn
		/// (1 each when none are given; -1 leaves the step out).</summary>
		public void Click(Camera cam, Vector3 world, int button = 0, string format = "F1", params int[] frames)
		{
			Step(frames, 0, cam, world, "", format);
			Step(frames, 1, cam, world, "down " + button, format);
			Step(frames, 2, cam, world, "up " + button, format);
		}

		/// <summary>A left drag between world points: the pointer on from, pressed, on the point midway, on to, released,
		/// with frames after each step in turn (1 each when none are given; -1 leaves the step out).</summary>
		public void Drag(Camera cam, Vector3 from, Vector3 to, string format = "F1", params int[] frames)
		{
			Step(frames, 0, cam, from, "", format);
			Step(frames, 1, cam, from, "down 0", format);
			Step(frames, 2, cam, (from + to) / 2, "", format);
			Step(frames, 3, cam, to, "", format);
			Step(frames, 4, cam, to, "up 0", format);
		}

		/// <summary>A catalogue menu: its tool-bar button, then the menu's text buttons by their labels; then some rounds of
		/// frames for the tiles' thumbnails, which load one after another.</summary>
		public void Menu(string top, int loads, params string[] labels)
		{
			Run("click " + top, "wait");
			foreach (string l in labels)
			{
				Host.Click(GameObject.Find("scrollContent").GetComponentsInChildren<TextMesh>().First(t => t.text == l).transform.parent.gameObject);
				Run("wait");
			}
			for (int i = 0; i < loads; i++) Run("frames 10", "wait");
		}

		/// <summary>The catalogue menu's tile of a product.</summary>
		public GameObject Tile(string title)
		{
			return GameObject.Find("scrollContent").GetComponentsInChildren<dragProductsImage>().First(d => ((weltaNor.Product)d.GetComponent<sendmessageMain>().thisRef).title == title).gameObject;
		}

		public void Dispose()
		{
			Server.StopAsync().GetAwaiter().GetResult();
			Http.Dispose();
		}
	}

	[CollectionDefinition("player")]
	public class PlayerCollection : ICollectionFixture<PlayerFixture> { }
}
