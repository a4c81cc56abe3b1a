// The planner's catalogue menu (StreamingAssets/index.xml).
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class CatalogueTests
	{
		readonly PlayerFixture fx;
		public CatalogueTests(PlayerFixture fx) { this.fx = fx; }

		[Fact]
		public void PlannerMenuListsOnlyPublishedProducts()
		{
			fx.OpenPlanner("2400", 0);
			// Decorate > Ceiling finishes > Generic Products: White plaster, and an unpublished product.
			fx.Run("click c_decorate", "wait", "click scrollContent/ProductButton(Clone)", "wait",
				"click scrollContent/ProductButton(Clone)", "wait");
			// The tiles' thumbnails are fetched one after another, with frames between them.
			for (int i = 0; i < 3; i++) fx.Run("frames 10", "wait");
			string menu = fx.Screen("ProductMenu");
			Assert.Contains("text=\"GENERIC PRODUCTS\"", menu);
			Assert.Single(Regex.Matches(menu, @"ProductTile\(Clone\)"));
		}
	}
}
