// The project's data classes as the program uses them: the design XML (SaveXML.Save), the planner API's reply
// (ApisXML.Response) and the floor triangulation.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Xml.Serialization;
using SaveXML;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// Joins the "player" collection, so these tests share the one PlayerFixture with its API
	/// server, working folder and host.
	/// </summary>
	[Collection("player")]
	public class DataTests
	{
		readonly PlayerFixture fx;
		public DataTests(PlayerFixture fx) { this.fx = fx; }

		/// <summary>
		/// Writes a value to XML text and reads it straight back with the same serializer, so a
		/// field comes back only if XmlSerializer both writes and reads it.
		/// </summary>
		static T RoundTrip<T>(T value)
		{
			XmlSerializer xs = new XmlSerializer(typeof(T));
			StringWriter w = new StringWriter();
			xs.Serialize(w, value);
			return (T)xs.Deserialize(new StringReader(w.ToString()));
		}

		[Fact]
		public void DesignXmlKeepsWallsRoomsProductsAndColours()
		{
			Save s = new Save
			{
				pointListComplete = new List<SaveVector3> { new SaveVector3(0, 0, 0), new SaveVector3(4.8f, 0, 0) },
				allSavedWall = new List<SaveWallNewGlobal> { new SaveWallNewGlobal {
					wall_name = "cube0", thickness = 0.4f, isHidden = true,
					saveAllWallMaterialsColors = new List<Color> { Color.red, new Color(0.25f, 0.5f, 0.75f, 1f) },
					wallPillarPointList = new List<Vector3> { Vector3.zero, new Vector3(4.8f, 0, 0) } } },
				room_new_Global = new List<SaveRoomNewGlobal> { new SaveRoomNewGlobal { room_name = "floor0", room_label = "Kitchen", isClosed = true } },
				outerProducts = new List<SaveOtherProducts> { new SaveOtherProducts { product = new SaveProduct { id = 101, faceIndex = 3 } } },
			};
			Save back = RoundTrip(s);
			Assert.Equal(4.8f, back.pointListComplete[1].x);
			SaveWallNewGlobal wall = back.allSavedWall[0];
			Assert.Equal(("cube0", 0.4f, true), (wall.wall_name, wall.thickness, wall.isHidden));
			// A colour that is not a preset shows that each channel is kept, not just a named
			// value.
			Assert.Equal(new Color(0.25f, 0.5f, 0.75f, 1f), wall.saveAllWallMaterialsColors[1]);
			// Unity's Vector3 == compares within a small tolerance, where Assert.Equal would use
			// exact Equals.
			Assert.True(wall.wallPillarPointList[1] == new Vector3(4.8f, 0, 0));
			Assert.Equal("Kitchen", back.room_new_Global[0].room_label);
			Assert.Equal((101, 3), (back.outerProducts[0].product.id, back.outerProducts[0].product.faceIndex));
		}

		[Fact]
		public void PlannerApiReplyReadsIntoResponse()
		{
			// Fetches design 102 from the fixture's local API server, blocking on Result, then
			// parses the reply with the program's own Response type.
			string xml = new HttpClient().GetStringAsync(fx.BaseUrl + "webservice2/getcurrentdesign/design_id/102/user_id/1").Result;
			ApisXML.Response r = (ApisXML.Response)new XmlSerializer(typeof(ApisXML.Response)).Deserialize(new StringReader(xml));
			Assert.True(r.result);
			Assert.Equal(102, r.design[0].designId);
			Assert.EndsWith("102.xml", r.design[0].xml_path);
			Assert.False(string.IsNullOrEmpty(r.back_scan.file));
		}

		[Fact]
		public void TriangulatorCoversAConcaveOutline()
		{
			// An L-shaped room: area 4x2 + 2x1 = 10; the triangles must cover exactly that, all facing up (clockwise seen from above).
			Vector2[] l = { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 2), new Vector2(2, 2), new Vector2(2, 3), new Vector2(0, 3) };
			// Triangulate gives vertex indices, three a triangle; six corners make 6 - 2 = 4
			// triangles, so 12 indices.
			int[] t = new Triangulator(l).Triangulate();
			Assert.Equal(12, t.Length);
			float area = 0;
			for (int i = 0; i < t.Length; i += 3)
			{
				Vector2 a = l[t[i]], b = l[t[i + 1]], c = l[t[i + 2]];
				// Twice the signed area of triangle abc, negative when it runs clockwise: a=(0,0),
				// b=(0,3), c=(4,0) gives 0*0 - 3*4 = -12, area 6.
				float cross = (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
				Assert.True(cross < 0);
				// Subtracting half a negative cross adds that triangle's area, so an overlap or a
				// gap leaves a total other than 10.
				area -= cross / 2;
			}
			// Precision 3 compares both values rounded to three decimals, which absorbs float
			// error.
			Assert.Equal(10f, area, 3);
		}
	}
}
