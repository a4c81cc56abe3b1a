// Scene 1, "planner", opened on a saved design as the dashboard opens one (P1): the design XML rebuilt into walls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class PlannerSceneTests
	{
		readonly PlayerFixture fx;
		public PlannerSceneTests(PlayerFixture fx) { this.fx = fx; }

		static readonly HttpClient Http = new HttpClient();

		// Design 102 (alice, with a back scan) saved with a 4 m x 3 m room: SaveXML.Save's point list, two points a
		// wall, 4 units a metre; then opened as Panel_design_photos_prefab.LoadDesign opens it.
		[Fact]
		public async Task OpeningADesignRebuildsItsWallsFromTheSavedXml()
		{
			float[][] c = { new[] { 127f, -93f }, new[] { 143f, -93f }, new[] { 143f, -81f }, new[] { 127f, -81f } };
			string points = string.Concat(Enumerable.Range(0, 8).Select(i => c[(i + 1) / 2 % 4])
				.Select(p => "<pointList><x>" + p[0] + "</x><y>0</y><z>" + p[1] + "</z></pointList>"));
			string xml = (await Http.GetStringAsync(fx.BaseUrl + "media/designxml/102.xml")).Replace("<pointList />", "<pointList>" + points + "</pointList>");
			var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "design_id", "102" }, { "xml", xml } });
			HttpResponseMessage saved = await Http.PostAsync(fx.BaseUrl + "webservice2/saveplan", form);
			Assert.Contains("<result>true</result>", await saved.Content.ReadAsStringAsync());

			var log = new StringWriter();
			TextWriter console = System.Console.Out;
			System.Console.SetOut(log);
			try
			{
				fx.Restart();
				InAppBrowserActions.loadID = "102";
				InAppBrowserActions.userID = "1";
				fx.Run("scene planner", "wait 15", "frames 60");
			}
			finally { System.Console.SetOut(console); }

			Assert.DoesNotContain("Exception:", log.ToString());
			Assert.Equal(8, Camera.main.GetComponent<DrawLine76>().linePointContainer.Count);
			string screen = fx.Screen();
			foreach (string wall in new[] { "cube0 ", "cube1 ", "cube2 ", "cube3 " }) Assert.Contains(wall, screen);
			// The inner and outer lengths of the 200 mm walls, and the back scan shown under the plan.
			Assert.Contains("text=\"3800mm\"", screen);
			Assert.Contains("text=\"2800mm\"", screen);
			Assert.Contains("BackScan (", screen);
		}
	}
}
