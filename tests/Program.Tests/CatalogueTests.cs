// The product catalogue (StreamingAssets/index.xml) read into the program's weltaNor classes, the files it points at
// on the server, and the planner's catalogue menu.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;
using weltaNor;
using Xunit;

namespace Program.Tests
{
	[Collection("player")]
	public class CatalogueTests
	{
		readonly PlayerFixture fx;
		public CatalogueTests(PlayerFixture fx) { this.fx = fx; }

		static T Read<T>(string xml) { return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml)); }

		static IEnumerable<Product> InRanges(List<SupRange> ranges) { return ranges.SelectMany(r => r.product.Concat(InRanges(r.supRange))); }

		// What productXmlParser walks: categories, sub-categories, suppliers (generic and named), ranges, products.
		static IEnumerable<Product> Products(Category c)
		{
			Assert.NotNull(c.subcategory);
			if (c.subcategory.Count > 0) return c.subcategory.SelectMany(Products);
			Assert.True(c.suppliers.selvito.Count + c.suppliers.supplier.Count > 0, c._name);
			return c.suppliers.selvito.SelectMany(s => s.product.Concat(InRanges(s.supplierrange)))
				.Concat(c.suppliers.supplier.SelectMany(s => s.product.Concat(InRanges(s.supplierrange))));
		}

		[Fact]
		public async Task CatalogueReadsWholeTreeAndItsFilesAnswer()
		{
			// As LoginProductParser/productXmlParser.LoadPlannerXML read it (the login's load itself: DashboardTests.D2).
			selvitoXML cat = Read<selvitoXML>(File.ReadAllText(Path.Combine(fx.Folder, "StreamingAssets", "index.xml")));
			Assert.Equal(new[] { "structure", "icon", "decorate", "accessibility", "people" }, cat.Modules.Select(m => m._name.ToLower()));
			Assert.All(cat.Modules, m => Assert.NotEmpty(m.subcategory));
			List<Product> all = cat.Modules.SelectMany(Products).ToList();
			Assert.Equal(all.Count, all.Select(p => p.id).Distinct().Count());
			foreach (string[] kind in new[] { new[] { "obj", "floor" }, new[] { "obj", "wall" }, new[] { "obj", "ceiling" }, new[] { "obj", "wall_centre_line" },
				new[] { "texture", "floor" }, new[] { "texture", "wall" }, new[] { "texture", "ceiling" }, new[] { "sprite_image2d", "wall" } })
				Assert.Contains(all, p => p.itemType == kind[0] && p.snapto == kind[1]);
			Assert.Contains(all, p => !p.is_published);
			// productXmlParser.GetMaskProduct: the last product of this file is the wall openings' mask.
			all.Add(Read<FavoriteProducts>(await fx.Http.GetStringAsync(fx.BaseUrl + "media/player/Raw/asset_bundles/webgl/favIndex.xml")).products.Last());

			var urls = new HashSet<string>();
			foreach (Product p in all)
			{
				Assert.True(p.id > 0 && p.title != null && p.manuf_name != null && p.currency._name != null && p.more_info != null, "product " + p.id);
				foreach (ProductSize s in new[] { p.product_size, p.product_override_size })
					Assert.True(s.size_Width.val > 0 && s.size_length.val > 0 && s.size_height.val > 0, "size of " + p.id);
				Assert.True(p.prodMaterials != null && p.keywords != null && p.related_products != null && p.product_height != null, "lists of " + p.id);
				urls.UnionWith(new[] { p.thumbnailPath, p.decorate_texture_path, p.manuf_logo });
				if (p.itemType.Contains("sprite")) urls.Add(p.item_2D.url);
				if (p.itemType == "texture") Assert.False(string.IsNullOrEmpty(p.asset_bundle_name), "bundle of " + p.id);
				if (!p.itemType.EndsWith("obj")) continue;
				Assert.Equal("0", p.product_bundleId);
				urls.UnionWith(new[] { p.filePath, p.mtlfilePath, p.defaultTextures[0] });
				string obj = await fx.Http.GetStringAsync(p.filePath), mtl = await fx.Http.GetStringAsync(p.mtlfilePath);
				// A part's textures go to the model's materials whose names the texture URL contains.
				foreach (ProductMaterial part in p.prodMaterials)
				{
					Assert.Contains("usemtl " + part.partname + "\n", obj);
					Assert.Contains("newmtl " + part.partname + "\n", mtl);
					Assert.All(part.prodTextureUrls, t => Assert.Contains(part.partname, t.textureurl));
					urls.UnionWith(part.prodTextureUrls.SelectMany(t => new[] { t.thumburl, t.textureurl }));
				}
			}
			Assert.All(urls, u => Assert.StartsWith(fx.BaseUrl, u));
			foreach (string u in urls) Assert.True((await fx.Http.GetAsync(u)).IsSuccessStatusCode, u);
		}

		[Fact]
		public void PlannerMenuListsOnlyPublishedProducts()
		{
			fx.Restart();
			// Decorate > Ceiling finishes > Generic Products: White plaster, and an unpublished product.
			fx.Run("scene planner", "wait", "click c_decorate", "wait", "click scrollContent/ProductButton(Clone)", "wait",
				"click scrollContent/ProductButton(Clone)", "wait");
			// The tiles' thumbnails are fetched one after another, with frames between them.
			for (int i = 0; i < 3; i++) fx.Run("frames 10", "wait");
			string menu = fx.Screen("ProductMenu");
			Assert.Contains("text=\"GENERIC PRODUCTS\"", menu);
			Assert.Single(Regex.Matches(menu, @"ProductTile\(Clone\)"));
		}
	}
}
