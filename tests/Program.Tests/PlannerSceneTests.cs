// Scene 1, "planner", opened on a saved design as the dashboard opens one (P1): the design XML rebuilt into walls.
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

		// Design 102 (alice, with a back scan) saved with a 4 m x 3 m room: SaveXML.Save's point list, two points a
		// wall, 4 units a metre; then opened as Panel_design_photos_prefab.LoadDesign opens it.
		[Fact]
		public async Task OpeningADesignRebuildsItsWallsFromTheSavedXml()
		{
			string xml = await fx.Http.GetStringAsync(fx.BaseUrl + "media/designxml/102.xml");
			Assert.Contains("<result>true</result>", await fx.SaveRoom(102, xml));

			string log = fx.Logged(() => fx.OpenPlanner("102"));
			Assert.DoesNotContain("Exception:", log);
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
