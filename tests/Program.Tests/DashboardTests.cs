// Scene 0, "phase1_ui": the dashboard's jobs D1-D16 (shared/JOBS.md) run through the start's scene and the host's
// commands, checked on the screen, in the web API's data or in a written file; then the error paths they rest on.
using System;
using System.IO;
using System.Linq;
using ApiServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// Every test joins the "player" collection and shares one PlayerFixture, so xUnit runs them
	/// one after another against one running program and one set of web API data (fx.Db). A test
	/// that changes seeded rows either adds its own rows through AddDesign and removes them, or
	/// puts the seeded values back, so later tests still find the data they expect.
	/// </summary>
	[Collection("player")]
	public class DashboardTests
	{
		/// <summary>
		/// fx.Run sends host commands in order. fx.Screen returns the printed screen under a path,
		/// fx.Logged returns what its commands logged, and fx.Db holds the API's lists, which the
		/// tests read and edit directly.
		/// </summary>
		readonly PlayerFixture fx;
		public DashboardTests(PlayerFixture fx) { this.fx = fx; }

		/// <summary>
		/// The password is always the user name followed by "123", so this works only for seeded
		/// users whose passwords follow that form. RememberMe is clicked before SignIn only when
		/// asked for. The closing "wait" lets the login request finish before the caller goes on.
		/// </summary>
		void Login(string user = "alice", bool remember = false)
		{
			// Restarting first means every login begins at the login panel, whatever scene or page
			// the previous test left open.
			fx.Restart();
			fx.Run("type LoginPanel/Username " + user, "type LoginPanel/Password " + user + "123");
			if (remember) fx.Run("click LoginPanel/RememberMe");
			fx.Run("click LoginPanel/SignIn", "wait");
		}

		// A test that quits lets the later ones run.
		static void Unquit() { typeof(Player).GetProperty("QuitRequested").GetSetMethod(true).Invoke(null, new object[] { false }); }

		/// <summary>
		/// GameObject.Find returns only active objects, so this is false both for a missing object
		/// and for one that exists but is hidden.
		/// </summary>
		static bool Active(string path) { return GameObject.Find(path) != null; }
		/// <summary>
		/// When the path finds nothing, the assertion fails with the printed Canvas in its message,
		/// so a failing test shows what was on screen instead of throwing a NullReferenceException
		/// on GetComponent.
		/// </summary>
		static string Text(string path)
		{
			GameObject go = GameObject.Find(path);
			Assert.True(go != null, "nothing at " + path + " on the screen:\n" + Start.Host.Show("Canvas"));
			return go.GetComponent<Text>().text;
		}
		/// <summary>
		/// This is the body of the error popup, which the dashboard also uses for success messages.
		/// </summary>
		static string Message { get { return Text("ErrorPopup/Panel/Message"); } }
		/// <summary>
		/// The top bar's title is how these tests tell which dashboard page is showing.
		/// </summary>
		static string Heading { get { return Text("TopBar/Heading"); } }

		/// <summary>
		/// Adds the design straight to the API data, before any login, owned and created by the
		/// given user. Tests give each one a unique title, so a search can narrow the design list
		/// to that single row.
		/// </summary>
		Design AddDesign(string title, int client = 0, int user = 1)
		{
			return fx.AddDesign(new Design { user_id = user, created_by = user, client_id = client, title = title, start_date = "2024-02-01", tag_id = "" });
		}

		// Design manager on a client (or "My designs"), the list filtered down to one design row.
		void DesignRow(string client, string search)
		{
			// The list stays on the design manager's default view when client is null; otherwise
			// the client's row is selected by its object name.
			fx.Run("click LeftMenu/DesignManager", "wait");
			if (client != null) fx.Run("click ClientList/Content/" + client + "/Select", "wait");
			// The search narrows the list so that the Row path finds only the one design.
			fx.Run("type DesignManagerPanel/Search " + search);
		}
		/// <summary>
		/// This path matches every design row, so it is only meaningful after a search has left a
		/// single row.
		/// </summary>
		const string Row = "Container/Panel_design_photos_prefab(Clone)";

		// ---------------- D1-D4: start, log in, forgot, menu ----------------
		[Fact]
		public void D1_StartShowsLoginThenAKeptSessionOpensTheDashboard()
		{
			fx.Restart();
			// A fresh start shows only the login panel.
			Assert.True(Active("Canvas/LoginPanel"));
			Assert.False(Active("Canvas/DashboardPanel"));
			Login();
			// Reloading the start scene after a login, without RememberMe, opens the dashboard
			// rather than the login panel.
			fx.Run("scene phase1_ui", "wait");
			Assert.False(Active("Canvas/LoginPanel"));
			Assert.Equal("DASHBOARD", Heading);
			Assert.True(Active("Canvas/DashboardPanel/WhiteBoard"));
		}

		[Fact]
		public void D2_LoginKeepsTheSessionOpensTheDashboardAndLoadsTheCatalogue()
		{
			fx.Restart();
			string log = fx.Logged("type LoginPanel/Username alice", "type LoginPanel/Password alice123", "click LoginPanel/RememberMe", "click LoginPanel/SignIn", "wait");
			// The log of the whole login sequence is checked for any exception text, not just for
			// the outcome.
			Assert.DoesNotContain("Exception", log);
			Assert.True(Active("Canvas/DashboardPanel"));
			// The session is stored in PlayerPrefs as the user name, the id 1 and a token that the
			// API's token table maps back to user 1.
			Assert.Equal("alice", PlayerPrefs.GetString("user_key"));
			Assert.Equal(1, PlayerPrefs.GetInt("id_key"));
			Assert.Equal(1, fx.Db.Tokens[PlayerPrefs.GetString("token_key")]);
			Assert.True(ScreenManager._screenManagerInstance.isRememberMebool.IsrememberMe);
			// The catalogue parser object appears at login and already holds its parsed XML when
			// the wait ends.
			Assert.NotNull(GameObject.Find("loginProductXmlParser(Clone)").GetComponent<LoginProductParser>().iXML);
			Assert.False(Active("Canvas/LoadingImage"));
		}

		[Fact]
		public void D3_ForgotUsernameAndPasswordShowTheServersAnswer()
		{
			fx.Restart();
			fx.Run("click LoginPanel/ForgotUsername", "type ForgotUsernamePanel/Email alice@example.com", "click ForgotUsernamePanel/Submit", "wait");
			// The forgot-username answer quotes the user name found for the typed email.
			Assert.Contains("\"alice\"", Text("ForgotUsernamePanel/Message"));
			fx.Run("click ForgotUsernamePanel/Back", "click LoginPanel/ForgotPassword", "type ForgotPasswordPanel/Email bob@example.com", "click ForgotPasswordPanel/Submit", "wait");
			Assert.Contains("reset your password have been sent to bob@example.com", Text("ForgotPasswordPanel/Message"));
			fx.Run("click ForgotPasswordPanel/Back");
			Assert.True(Active("Canvas/LoginPanel"));
		}

		[Fact]
		public void D4_MenuBackHelpLogoutAndQuit()
		{
			Login();
			fx.Run("click LeftMenu/SharingCentre", "wait");
			Assert.Equal("SHARING CENTRE", Heading);
			Assert.True(Active("Canvas/DashboardPanel/SharingCentrePanel"));
			// Back from a dashboard page returns to the dashboard heading and hides that page.
			fx.Run("click TopBar/Back");
			Assert.Equal("DASHBOARD", Heading);
			Assert.False(Active("Canvas/DashboardPanel/SharingCentrePanel"));
			Assert.Contains("[OpenURL] " + UI_ConfigAPI_Scripts.helpURL, fx.Logged("click LeftMenu/Help"));
			// Logout removes both the token and the user name from PlayerPrefs.
			fx.Run("click LeftMenu/Logout", "wait");
			Assert.True(Active("Canvas/LoginPanel"));
			Assert.False(PlayerPrefs.HasKey("token_key") || PlayerPrefs.HasKey("user_key"));

			Login();
			// Quit only asks at first; QuitRequested stays false until Yes is clicked.
			fx.Run("click LeftMenu/Quit");
			Assert.Contains("quit", Text("AlertPopup/Message"));
			Assert.False(Player.QuitRequested);
			// The finally block clears QuitRequested through its non-public setter, because later
			// tests would otherwise run against a player that is asked to quit.
			try
			{
				fx.Run("click AlertPopup/Yes");
				Assert.True(Player.QuitRequested);
				Assert.False(PlayerPrefs.HasKey("token_key"));
			}
			finally { Unquit(); }
		}

		[Fact]
		public void BackRightAfterLoginShowsTheLoginScreenAndLoggingInAgainListsEachTagOnce()
		{
			Login();
			// Back pressed straight after login leads to the login panel, not to an empty
			// dashboard.
			fx.Run("click TopBar/Back");
			Assert.True(Active("Canvas/LoginPanel/SignIn"));
			Assert.False(Active("Canvas/DashboardPanel"));
			fx.Run("type LoginPanel/Username alice", "type LoginPanel/Password alice123", "click LoginPanel/SignIn", "wait", "click LeftMenu/DesignManager", "wait", "click ClientHead/AddClient", "wait");
			// After this second login, the client form's tag dropdown holds "No Tag" and three
			// tags. The tag list itself holds each of the three titles once, in order, so logging
			// in again does not append them a second time.
			Assert.Contains("choice=0 \"No Tag\" of 3", fx.Screen("AddEditClientPanel/Tag"));
			Assert.Equal(new[] { "Kitchen", "Bathroom", "Living room" }, ScreenManager._screenManagerInstance.tagListDesign_main.Select(t => t._title));
		}

		// ---------------- D5-D7: clients ----------------
		[Fact]
		public void D5_ClientsGroupedByLetterSearchedAndShown()
		{
			Login();
			// The client list's children are one-letter headers, each followed by that letter's
			// client rows. Each row's name is the client id, then "client", then the first and
			// last names.
			fx.Run("click LeftMenu/StartNewDesign", "wait");
			Transform list = GameObject.Find("ClientList/Content").transform;
			string[] names = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).name).ToArray();
			// Keeping only the headers and the rows whose names start with "1" checks both the
			// grouping by the last name's first letter and the order within each group.
			Assert.Equal(new[] { "A", "12clientClaraAnders", "S", "11clientJohnSmith", "14clientNoraSmithson" }, names.Where(n => n.Length == 1 || n.StartsWith("1")).ToArray());
			fx.Run("click ClientList/Content/11clientJohnSmith/Select", "wait");
			// Selecting a client fills the client head with the name in capitals, its tag and its
			// reference.
			Assert.Equal("JOHN SMITH", Text("ClientHead/Name"));
			Assert.Equal("VIP", Text("ClientHead/Details/Tag"));
			Assert.Equal("C-1001", Text("ClientHead/Contact/Ref"));
			// A lower-case reference finds client 12's row, and the search hides the letter
			// headers as well as every row that does not match.
			fx.Run("type StartNewDesignScreen/Search c-1002");
			Assert.True(Active("ClientList/Content/12clientClaraAnders"));
			Assert.False(Active("ClientList/Content/11clientJohnSmith") || Active("ClientList/Content/A"));
			fx.Run("click StartNewDesignScreen/MyDesigns");
			Assert.Equal("MY DESIGNS", Text("ClientHead/Name"));
		}

		[Fact]
		public void D6_AddAClientThenEditIt()
		{
			Login();
			fx.Run("click LeftMenu/DesignManager", "wait", "click ClientHead/AddClient", "wait");
			Assert.Equal("ADD A NEW CLIENT", Heading);
			// The first Confirm is refused for lack of a house number, so no client is created;
			// the second Confirm succeeds with the fields already typed.
			fx.Run("choose AddEditClientPanel/Title 3", "type AddEditClientPanel/FirstName Maria", "type AddEditClientPanel/LastName Garcia",
				"click AddEditClientPanel/Confirm"); // refused: no house number; its message hides itself later
			fx.Run("type AddEditClientPanel/HouseNumber 9", "type AddEditClientPanel/Street1 Oak Road", "type AddEditClientPanel/City Cardiff",
				"type AddEditClientPanel/State Glamorgan", "type AddEditClientPanel/Postcode CF10 1AA", "type AddEditClientPanel/Country Wales",
				"type AddEditClientPanel/StartDate 01-05-2024", "choose AddEditClientPanel/Tag 2", "click AddEditClientPanel/Confirm", "wait");
			Assert.Equal("Client created successfully", Message);
			Assert.Equal("DESIGN MANAGER", Heading);
			// The record is the API's own object, so the later asserts see the update without
			// fetching it again.
			Client c = fx.Db.Clients.Last(x => x.lastname == "Garcia");
			// The start date typed as 01-05-2024 is stored as 2024-05-01.
			Assert.Equal(new[] { "Ms", "Cardiff", "2024-05-01", "5" }, new[] { c.title, c.city, c.start_date, c.tag_id });
			// The new row's name follows the list's id + "client" + first and last name form.
			string row = "ClientList/Content/" + c.id + "clientMariaGarcia";
			Assert.True(Active(row));

			// Edit: the form comes filled (dates as dd-MM-yyyy); only the city changes.
			fx.Run("click ErrorPopup/Panel/Close", "click " + row + "/Select", "wait", "click ClientHead/EditClient", "wait");
			Assert.Equal("EDIT AN EXISTING CLIENT", Heading);
			// The edit form shows the stored date turned back into dd-MM-yyyy.
			Assert.Equal("01-05-2024", GameObject.Find("AddEditClientPanel/StartDate").GetComponent<InputField>().text);
			fx.Run("type AddEditClientPanel/City Swansea", "click AddEditClientPanel/Confirm", "wait");
			Assert.Equal("Client updated successfully", Message);
			Assert.Equal(new[] { "Swansea", "2024-05-01", "5" }, new[] { c.city, c.start_date, c.tag_id });
			// The added client is removed under the database's lock so that later tests list only
			// the seeded clients.
			lock (fx.Db.Gate) fx.Db.Clients.Remove(c);
		}

		[Fact]
		public void D7_DeleteAClientListDeletedClientsAndRestoreIt()
		{
			Login();
			// Deleting a client asks first, through the alert popup.
			fx.Run("click LeftMenu/DesignManager", "wait", "click ClientList/Content/14clientNoraSmithson/Select", "wait", "click ClientHead/DeleteClient");
			Assert.Contains("delete client", Text("AlertPopup/Message"));
			fx.Run("click AlertPopup/Yes", "wait");
			Client nora = fx.Db.Clients.First(x => x.id == 14);
			// A deleted client keeps its row in the data with published set to 0, and it leaves
			// the main list.
			Assert.Equal(0, nora.published);
			Assert.False(Active("ClientList/Content/14clientNoraSmithson"));
			fx.Run("click ClientTabs/DeletedClients", "wait");
			// The deleted view also lists client 13, which is seeded as already deleted.
			Assert.True(Active("DeletedClientList/Content/13clientPeterBrown"));
			fx.Run("click DeletedClientList/Content/14clientNoraSmithson/Select", "wait", "click ClientHead/RestoreClient", "wait");
			Assert.Equal("Selected client has been restored successfully.", Message);
			// Restore sets published back to 1, so this test leaves client 14 as it found it.
			Assert.Equal(1, nora.published);
			Assert.False(Active("DeletedClientList/Content/14clientNoraSmithson"));
			fx.Run("click ClientTabs/Clients", "wait");
			Assert.True(Active("ClientList/Content/14clientNoraSmithson"));
		}

		// ---------------- D8-D12: designs ----------------
		[Fact]
		public void D8_AClientsDesignsDeletedOnesOnlyInTheDeletedView()
		{
			Login();
			fx.Run("click LeftMenu/DesignManager", "wait", "click ClientList/Content/11clientJohnSmith/Select", "wait");
			string screen = fx.Screen("DesignManagerPanel/Container");
			// A client's design row shows its title and its tag's title.
			Assert.Contains("text=\"Smith kitchen\"", screen);
			Assert.Contains("text=\"Kitchen\"", screen);
			Assert.DoesNotContain("Smith garage (old)", screen);
			// ViewDeleted toggles between the published designs and the deleted ones, and each
			// view shows only its own kind.
			fx.Run("click DesignManagerPanel/ViewDeleted");
			screen = fx.Screen("DesignManagerPanel/Container");
			Assert.Contains("text=\"Smith garage (old)\"", screen);
			Assert.DoesNotContain("Smith kitchen", screen);
			// Toggling back and searching still leaves out the deleted design.
			fx.Run("click DesignManagerPanel/ViewDeleted", "type DesignManagerPanel/Search Smith");
			screen = fx.Screen("DesignManagerPanel/Container");
			Assert.Contains("Smith kitchen", screen);
			Assert.DoesNotContain("Smith garage", screen);
			fx.Run("type DesignManagerPanel/Search Lounge");
			// A search with no match leaves no design rows at all.
			Assert.DoesNotContain("Panel_design", fx.Screen("DesignManagerPanel/Container"));
		}

		[Fact]
		public void D9_CreateADesignWithATagThenEditItsDetails()
		{
			Login();
			fx.Run("click LeftMenu/DesignManager", "wait", "click ClientList/Content/12clientClaraAnders/Select", "wait", "click DesignManagerPanel/NewDesign", "wait");
			Assert.Equal("DESIGN DETAILS", Heading);
			Transform tags = GameObject.Find("Form/Tags").transform;
			// The form's third tag toggle is Bathroom; it is clicked directly through the host,
			// because its object has no unique path.
			Assert.Equal("Bathroom", tags.GetChild(2).GetComponentInChildren<Text>().text);
			fx.Host.Click(tags.GetChild(2).gameObject);
			fx.Run("type Form/Title Anders ensuite", "type Form/Description Small", "type Form/StartDate 02-06-2024", "click Form/TemplateNo", "click Form/Confirm", "wait");
			Design d = fx.Db.Designs.Last(x => x.title == "Anders ensuite");
			// The chosen tag is stored as tag_id "2", TemplateNo as is_template 0, and the typed
			// date as yyyy-MM-dd.
			Assert.Equal(new object[] { 12, "2", "2024-06-02", 0 }, new object[] { d.client_id, d.tag_id, d.start_date, d.is_template });
			Assert.True(Active("Canvas/DashboardPanel/HowToStartPanel"));
			// Confirming a new design opens the how-to-start page with loadID already set to the
			// new design's id.
			Assert.Equal(d.id.ToString(), InAppBrowserActions.loadID);

			fx.Run("click LeftMenu/DesignManager", "wait", "click ClientList/Content/12clientClaraAnders/Select", "wait", "type DesignManagerPanel/Search ensuite", "click " + Row + "/Options/Edit", "wait");
			// Editing shows the stored start date in dd-MM-yyyy again.
			Assert.Equal("02-06-2024", GameObject.Find("Form/StartDate").GetComponent<InputField>().text);
			fx.Host.Click(GameObject.Find("Form/Tags").transform.GetChild(1).gameObject);
			fx.Run("type Form/Description Small, tiled", "click Form/TemplateYes", "click Form/Confirm", "wait");
			// Only the fields changed in the edit differ; the start date is kept.
			Assert.Equal(new object[] { "Small, tiled", "1", 1, "2024-06-02" }, new object[] { d.desc, d.tag_id, d.is_template, d.start_date });
			fx.Run("type DesignManagerPanel/Search ensuite");
			// The row's tag text follows the new tag at once.
			Assert.Equal("Kitchen", Text(Row + "/Tag/Text"));
			// The created design is removed so that the later "ensuite" searches of other tests
			// find nothing of it.
			lock (fx.Db.Gate) fx.Db.Designs.Remove(d);
		}

		[Fact]
		public void EditingATaggedDesignOnceTheTagsAreListedTicksItsTag()
		{
			Login();
			// Opening a new design loads the tag list first; Back then leaves that list loaded for
			// the edit that follows.
			fx.Run("click LeftMenu/DesignManager", "wait", "click ClientList/Content/11clientJohnSmith/Select", "wait", "click DesignManagerPanel/NewDesign", "wait", "click TopBar/Back");
			string log = fx.Logged("click LeftMenu/DesignManager", "wait", "click ClientList/Content/11clientJohnSmith/Select", "wait", "type DesignManagerPanel/Search Smith kitchen", "click " + Row + "/Options/Edit", "wait");
			// Editing with the tags already loaded must not throw, and the design's own tag toggle
			// must show as on.
			Assert.DoesNotContain("Exception", log);
			Assert.Equal("EDIT DESIGN DETAILS", Heading);
			string kitchen = fx.Screen("Form/Tags/tag_toggle_prefab(Clone)#2");
			Assert.Contains("[on]", kitchen);
			Assert.Contains("text=\"Kitchen\"", kitchen);
		}

		[Fact]
		public void D10_DeleteADesignThenRestoreIt()
		{
			// The design is added before login so that the login fetches it.
			Design d = AddDesign("Attic ten");
			Login();
			DesignRow(null, "Attic ten");
			// Delete acts at once, without a question, and sets published to 0.
			fx.Run("click " + Row + "/Options/Delete", "wait");
			Assert.Equal(0, d.published);
			Assert.False(Active(Row));
			// The list is not fetched again: the search and the deleted view go by the row's own flag.
			fx.Run("type DesignManagerPanel/Search Attic");
			Assert.False(Active(Row));
			// In the deleted view the full title leaves only this row, which then offers Restore
			// instead of Delete.
			fx.Run("click DesignManagerPanel/ViewDeleted", "type DesignManagerPanel/Search Attic ten");
			Assert.True(Active(Row + "/Options/Restore"));
			fx.Run("click " + Row + "/Options/Restore", "wait", "click DesignManagerPanel/ViewDeleted", "type DesignManagerPanel/Search Attic");
			// After Restore, the published view shows the row with Delete again.
			Assert.Equal(1, d.published);
			Assert.True(Active(Row + "/Options/Delete"));
		}

		[Fact]
		public void D11_AssignADesignToAnotherClient()
		{
			Design d = AddDesign("Porch eleven", 11);
			Login();
			DesignRow("11clientJohnSmith", "Porch eleven");
			// Assign replaces the page with the assign form.
			fx.Run("click " + Row + "/Options/Assign");
			Assert.Equal("ASSIGN A DESIGN", Heading);
			Dropdown clients = GameObject.Find("AssignDesignPanel/ClientDropdown").GetComponent<Dropdown>();
			Assert.Equal("Clara Anders", clients.options[1].text); // the first client, after the prompt
			// Choosing a client in the dropdown moves the design at once, without a Confirm, and
			// closes the form.
			fx.Run("choose AssignDesignPanel/ClientDropdown 1", "wait");
			Assert.Equal(12, d.client_id);
			Assert.Equal("Assigned Successfully", Text("ErrorPopup/Panel/Head"));
			Assert.False(Active("Canvas/DashboardPanel/AssignDesignPanel"));
		}

		[Fact]
		public void D12_ShareADesignByEmail()
		{
			Design d = AddDesign("Shed twelve");
			Login();
			DesignRow(null, "Shed twelve");
			// Sharing by email looks up the receiving user.
			fx.Run("click " + Row + "/Options/Share", "type ShareDesignPanel/Email bob@example.com", "click ShareDesignPanel/Confirm", "wait");
			Assert.Equal("Shared Successfully", Text("ErrorPopup/Panel/Head"));
			// The share is stored as active, from user 1 to user 2, the user whose email was
			// typed.
			Assert.Contains(fx.Db.Shares, s => s.design_id == d.id && s.from_user_id == 1 && s.to_user_id == 2 && s.active == 1);
		}

		// ---------------- D13-D14: sharing centre, photos ----------------
		[Fact]
		public void D13_SharedWithMeShowsTheSenderAndImportsThenTheOwnerStopsSharing()
		{
			Design d = AddDesign("Deck thirteen");
			Share share;
			// The share is put straight into the data, under the lock, so that the second user
			// sees it on logging in.
			lock (fx.Db.Gate) fx.Db.Shares.Add(share = new Share { id = fx.Db.NextShareId(), design_id = d.id, from_user_id = 1, to_user_id = 2, add_date = "2024-04-01" });
			Login("bob");
			fx.Run("click LeftMenu/SharingCentre", "wait", "click SharingCentrePanel/SharedWithMeTab", "wait", "type SharingCentrePanel/Search deck thirteen");
			string row = "SharingCentrePanel/Container/Panel_myshareddesign_prefab(Clone)";
			// In the shared-with-me view the second column names the sender, shown by email, and
			// there is no StopSharing button.
			Assert.Equal("Shared by", Text("SharingCentrePanel/Headings/SecondColumn"));
			Assert.Equal("alice@example.com", Text(row + "/User"));
			Assert.False(Active(row + "/StopSharing"));
			fx.Run("click " + row + "/Import", "wait");
			// Import copies the shared design into the receiver's own designs.
			Assert.Contains(fx.Db.Designs, x => x.user_id == 2 && x.title == "Deck thirteen");

			Login();
			fx.Run("click LeftMenu/SharingCentre", "wait", "type SharingCentrePanel/Search deck thirteen");
			// For the owner, the same row shows the receiver's user name instead.
			Assert.Equal("bob", Text(row + "/User"));
			fx.Run("click " + row + "/StopSharing", "wait");
			// StopSharing sets the share inactive rather than removing it, and the row leaves the
			// list.
			Assert.Equal(0, share.active);
			Assert.False(Active(row));
		}

		[Fact]
		public void D14_PhotosEditedDownloadedToAFolderAndDeleted()
		{
			Photo p;
			lock (fx.Db.Gate) fx.Db.Photos.Add(p = new Photo { id = fx.Db.NextPhotoId(), user_id = 1, client_id = 0, title = "Stairs fourteen", description = "", add_date = "2024-05-05" });
			Login();
			// The Photos tab taken while the designs still load shows photos alone.
			fx.Run("click LeftMenu/DesignManager", "wait", "click DesignManagerPanel/DesignsTab", "click DesignManagerPanel/PhotosTab", "wait");
			// With the Photos tab taken, no design rows are shown and the loading bar is gone.
			Assert.DoesNotContain("Panel_design_photos_prefab", fx.Screen("DesignManagerPanel/Container"));
			Assert.False(Active("Canvas/LoadingBar"));
			fx.Run("type DesignManagerPanel/Search fourteen");
			string row = "Container/Panel_photosList_prefab(Clone)";
			fx.Run("click " + row + "/Options/Edit", "wait", "type EditPhotoPanel/Title Stairs fourteen (oak)", "type EditPhotoPanel/Description Oak treads", "click EditPhotoPanel/Confirm", "wait");
			// Confirming the edit changes the API's photo row and the list's description.
			Assert.Equal(new[] { "Stairs fourteen (oak)", "Oak treads" }, new[] { p.title, p.description });
			Assert.Equal("Oak treads", Text(row + "/Description/Text"));

			string folder = Path.Combine(fx.Folder, "downloads");
			// The downloaded file is named after the photo's current title and written into the
			// typed folder.
			fx.Run("click " + row + "/Options/Download", "wait", "type DownloadPhotoPanel/Folder " + folder, "click DownloadPhotoPanel/Download", "wait");
			byte[] png = File.ReadAllBytes(Path.Combine(folder, "Stairs fourteen (oak).png"));
			// The first four bytes are the PNG signature, so a real PNG was written, not an empty
			// file.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());

			fx.Run("click ErrorPopup/Panel/Close", "click DownloadPhotoPanel/Cancel", "click " + row + "/Options/Delete", "wait");
			// Delete sets the photo's published flag to 0.
			Assert.Equal(0, p.published);
		}

		// ---------------- D15-D16: into the planner and back ----------------
		[Theory]
		[InlineData("BlankCanvas")]
		[InlineData("LoadTemplate")]
		[InlineData("UploadPlan")]
		public void D15_ANewDesignStartsThePlanner(string how)
		{
			Login();
			// Each way in starts from a new design titled "New " plus the way's name, so the
			// design can be found afterwards.
			fx.Run("click LeftMenu/DesignManager", "wait", "click DesignManagerPanel/NewDesign", "wait", "type Form/Title New " + how, "click Form/Confirm", "wait", "click HowToStartPanel/" + how, "wait");
			Design d = fx.Db.Designs.Last(x => x.title == "New " + how);
			if (how == "LoadTemplate")
				fx.Run("type TemplateSelectionPanel/Search Studio", "click TemplateSelectionPanel/Container/Panel_mytemplateDesign_prefab(Clone)/Select", "click TemplateSelectionPanel/Confirm");
			if (how == "UploadPlan")
			{
				string plan = Path.Combine(fx.Folder, "plan.png");
				// The uploaded plan is a 40 x 30 pixel texture encoded to PNG.
				Texture2D t = new Texture2D(40, 30);
				File.WriteAllBytes(plan, t.EncodeToPNG());
				fx.Run("click UploadPlanPanel/Browse", "type UploadPlanPanel/FileBrowser/Path " + plan, "type UploadPlanPanel/FileName plan.png", "click UploadPlanPanel/Confirm");
			}
			// The planner scene takes several frames to load, hence the long wait.
			fx.Run("wait 15");
			Assert.Equal("planner", SceneManager.GetActiveScene().name);
			Assert.Equal(d.id.ToString(), InAppBrowserActions.loadID);
			// Loading a template copies design 105's XML into the new design.
			if (how == "LoadTemplate") Assert.Equal(fx.Db.DesignById(105).xml, d.xml);
			// The stored scan is 0.4 by 0.3, one hundredth of the 40 by 30 pixel size.
			if (how == "UploadPlan") Assert.Equal(new[] { 0.4f, 0.3f }, new[] { d.back_scan.width, d.back_scan.height });
			// The old drawing tool is off: a press with the pencil draws none of its pillars.
			fx.Run("click LeftToolBar/e_freehand");
			// The press at this world point is sent to the main camera after the freehand tool is
			// chosen.
			fx.Click(Camera.main, new Vector3(136f, 0f, -88f));
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<Pillar>());
		}

		// A double-click on a template row opens that template's plan.
		[Fact]
		public void D15_ADoubleClickOnATemplateOpensItsPlan()
		{
			Login();
			fx.Run("click LeftMenu/DesignManager", "wait", "click DesignManagerPanel/NewDesign", "wait", "type Form/Title New twice", "click Form/Confirm", "wait", "click HowToStartPanel/LoadTemplate", "wait");
			string row = "TemplateSelectionPanel/Container/Panel_mytemplateDesign_prefab(Clone)";
			// Two clicks on the same template row, with no wait between them, count as a double
			// click.
			fx.Run("type TemplateSelectionPanel/Search Studio", "click " + row, "click " + row, "wait 15");
			Assert.Equal("planner", SceneManager.GetActiveScene().name);
			// loadID is the template's own id, 105, not the new design's id.
			Assert.Equal("105", InAppBrowserActions.loadID);
		}

		[Fact]
		public void D16_OpenADesignInThePlannerAndComeBackToTheDashboard()
		{
			Login();
			DesignRow(null, "Loft");
			// The Loft row belongs to design 101, which Load opens in the planner.
			fx.Run("click " + Row + "/Options/Load", "wait 15");
			Assert.Equal("planner", SceneManager.GetActiveScene().name);
			Assert.Equal("101", InAppBrowserActions.loadID);
			// Exit asks first; Ok leads back to the dashboard scene.
			fx.Run("click TopRightBar/exit", "click mainCamera/ExitPopup/Ok_button", "wait");
			Assert.Equal("DASHBOARD", Heading);
			Assert.False(Active("Canvas/LoginPanel"));
			// The session is kept, tag titles included.
			DesignRow(null, "Loft");
			// On return the session still holds the tag titles, so the row shows its tag.
			Assert.Equal("Living room", Text(Row + "/Tag/Text"));
		}

		// ---------------- the checks the jobs rest on ----------------
		[Fact]
		public void LoginRefusesBlankFieldsAndAWrongPassword()
		{
			fx.Restart();
			// A blank password is refused before any request is sent, so no wait is needed.
			fx.Run("type LoginPanel/Username alice", "click LoginPanel/SignIn");
			Assert.Equal("Password can't be left blank", Message);
			fx.Run("type LoginPanel/Password alice12", "click LoginPanel/SignIn", "wait");
			// A wrong password comes back from the server as a FAIL popup, the login panel stays,
			// and no token is stored.
			Assert.Equal("FAIL", Text("ErrorPopup/Panel/Head"));
			Assert.Equal("Invalid username or password.", Message);
			Assert.True(Active("Canvas/LoginPanel"));
			Assert.False(PlayerPrefs.HasKey("token_key"));
		}

		[Fact]
		public void FormsRefuseBadEmailsMissingFieldsAndBadDates()
		{
			fx.Restart();
			// An email without an @ is refused on the page itself.
			fx.Run("click LoginPanel/ForgotPassword", "type ForgotPasswordPanel/Email bob.example.com", "click ForgotPasswordPanel/Submit");
			Assert.Equal("Enter valid email-id", Text("ForgotPasswordPanel/Message"));

			Login();
			int shares = fx.Db.Shares.Count;
			DesignRow(null, "Loft");
			// An email whose domain has no dot is refused too: no share is added and the share
			// panel stays open.
			fx.Run("click " + Row + "/Options/Share", "type ShareDesignPanel/Email bob@example", "click ShareDesignPanel/Confirm", "wait");
			Assert.Equal(shares, fx.Db.Shares.Count);
			Assert.True(Active("Canvas/DashboardPanel/ShareDesignPanel"));

			fx.Run("click ShareDesignPanel/Cancel", "click ClientHead/AddClient", "wait", "type AddEditClientPanel/FirstName Ann", "click AddEditClientPanel/Confirm");
			// The client form checks the title before the last name, so each Confirm reports only
			// the first missing field.
			Assert.Equal("Title field can't be left blank", Message);
			fx.Run("choose AddEditClientPanel/Title 1", "click AddEditClientPanel/Confirm");
			Assert.Equal("Last name field can't be left blank", Message);

			fx.Run("click AddEditClientPanel/Cancel", "click DesignManagerPanel/NewDesign", "wait", "click Form/Confirm");
			Assert.Equal("Title field can't be left blank", Message);
			// A start date in yyyy-MM-dd is refused, and no design is saved.
			fx.Run("type Form/Title Dated", "type Form/StartDate 2024-06-02", "click Form/Confirm");
			Assert.Equal("Please enter start date in valid format dd-mm-yyyy", Message);
			Assert.DoesNotContain(fx.Db.Designs, x => x.title == "Dated");
		}

		[Fact]
		public void ACancelledQuitLeavesTheAlertsYesButtonToTheNextQuestion()
		{
			Login();
			Client nora = fx.Db.Clients.First(x => x.id == 14);
			try
			{
				// Answering No to the quit question must not leave the quit action on the alert's
				// Yes button; the later Yes deletes client 14 and does not quit.
				fx.Run("click LeftMenu/Quit", "click AlertPopup/No", "click LeftMenu/DesignManager", "wait",
					"click ClientList/Content/14clientNoraSmithson/Select", "wait", "click ClientHead/DeleteClient", "click AlertPopup/Yes", "wait");
				Assert.False(Player.QuitRequested);
				Assert.Equal(0, nora.published);
			}
			finally { Unquit(); nora.published = 1; }
		}

		[Fact]
		public void TheHostPageOpensADesignAndItsFileBrowserUploadsAPlan()
		{
			Login();
			// The host page's confirmClicked message, given a design id, opens that design in the
			// planner.
			fx.Run("message \"Inapp Load Actions(Clone)\" confirmClicked 101|1", "wait 15");
			Assert.Equal("planner", SceneManager.GetActiveScene().name);
			Assert.Equal("101", InAppBrowserActions.loadID);
			fx.Run("scene phase1_ui", "wait");
			string plan = Path.Combine(fx.Folder, "scan.png");
			File.WriteAllBytes(plan, new Texture2D(20, 10).EncodeToPNG());
			// confirmClicked2 opens the page's file browser; typing a path into it uploads that
			// file as design 103's scan before the planner opens.
			fx.Run("message \"Inapp Load Actions(Clone)\" confirmClicked2 103|1", "type \"Inapp Load Actions(Clone)/FileBrowserCanvas/Path\" " + plan, "wait 15");
			Assert.Equal("planner", SceneManager.GetActiveScene().name);
			Assert.Equal("103", InAppBrowserActions.loadID);
			Assert.NotNull(fx.Db.DesignById(103).back_scan);
		}
	}
}
