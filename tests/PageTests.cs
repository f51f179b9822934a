/*
 * Runs pages through a full request and checks the scripts they write: each menu type's script is
 * registered once but every item's descriptor is written, and a postback to the menus control
 * raises its event. Confirm writes one question after the page, focus script is written once, and
 * bookmark rights and the temp folder are checked too. TestPage runs each test's setup from its
 * Load, and Serve wraps the page in html, a form and closing tags.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GARRETRA.OCT.CubeUtilities;
using Xunit;

namespace GARRETRA.OCT.Web.Utilities.Tests
{
	public class PageTests
	{
		/// <summary>
		/// A menu type of a page's own, named by its class: each menu describes one item.
		/// </summary>
		public abstract class TestMenu : ContextMenu
		{
			private string _itemId;

			/// <summary>
			/// The script file and init function are named after the type, so ItemMenu asks for
			/// ItemMenu.js and ItemMenuInit.
			/// </summary>
			protected TestMenu(Page page, string itemId, string type) : base(page, type + ".js", type + "Init")
			{
				_itemId = itemId;
			}

			public override void GenerateJavaScript()
			{
				string type = GetType().Name;
				// BeginJavaScript gives null once a menu of this type has begun the type's script,
				// so only the first menu of each type registers the type's functions.
				StringBuilder sb = BeginJavaScript();
				if (sb != null)
					EndAndRegisterJavaScript(sb, "    ", new JSMenuTypeObj(type, ContextMenus.MENU_ID, type + "Build", type + "BuildSub", type + "Descs", "strings"));
				// Every menu, first of its type or not, appends its own descriptor, e.g. North and
				// South both to ItemMenuDescs.
				StringBuilder desc = new StringBuilder("<script>var descs = " + type + "Descs;");
				new JSMenuObj(_itemId, type).AppendJavaScript(desc);
				// The item ID in the key keeps South's script from being dropped as a duplicate of
				// North's, since a page keeps only the first script under a key.
				Page.RegisterStartupScript(ScriptKey + _itemId, desc.Append("</script>").ToString());
			}
		}

		public class ItemMenu : TestMenu
		{
			public ItemMenu(Page page, string itemId) : base(page, itemId, "ItemMenu") { }
		}

		public class CellMenu : TestMenu
		{
			public CellMenu(Page page, string itemId) : base(page, itemId, "CellMenu") { }
		}

		/// <summary>
		/// A page whose Load runs the test's code, as a page's own code behind does.
		/// </summary>
		public class TestPage : Page
		{
			public Action<TestPage> Loading;

			protected override void OnLoad(EventArgs e)
			{
				base.OnLoad(e);
				Loading(this);
			}
		}

		/// <summary>
		/// Gives the page a host for alice, processes one request on its context and returns all
		/// that was written.
		/// </summary>
		private static string Serve(TestPage page)
		{
			WebHost host = new WebHost(page, "alice");
			page.Controls.Add(new LiteralControl("<html><body>"));
			page.Controls.Add(new HtmlForm());
			page.Controls.Add(new LiteralControl("</body></html>"));
			page.ProcessRequest(host.Context);
			host.Context.Response.Flush();
			return host.Output.ToString();
		}

		private static int Count(string text, string part)
		{
			// Escaping makes the part match literally, so the parenthesis in confirm( is not
			// pattern syntax.
			return Regex.Matches(text, Regex.Escape(part)).Count;
		}

		[Fact]
		public void MenusWriteTheirScriptsAndAPostBackRaisesTheMenuEvent()
		{
			ContextMenus menus = null;
			ItemMenu south = null;
			TestPage page = new TestPage();
			page.Loading = p =>
			{
				menus = new ContextMenus(p);
				p.Controls.Add(menus);
				new ItemMenu(p, "North").GenerateJavaScript();
				new CellMenu(p, "A1").GenerateJavaScript();
				south = new ItemMenu(p, "South");
				south.GenerateJavaScript();
			};
			string html = Serve(page);

			// A second menu of a type gets no builder for the type's script.
			Assert.Null(south.BeginJavaScript());

			// Init functions are listed once per menu in creation order, so ItemMenuInit appears
			// twice, while the init body and each menu type appear once.
			Assert.Contains("    WOACMInitFuncs[WOACMInitFuncs.length] = ItemMenuInit;" + Environment.NewLine +
				"    WOACMInitFuncs[WOACMInitFuncs.length] = CellMenuInit;" + Environment.NewLine +
				"    WOACMInitFuncs[WOACMInitFuncs.length] = ItemMenuInit;", html);
			Assert.Equal(1, Count(html, "function WOACMInitInitFuncs()"));
			Assert.Equal(1, Count(html, "WOACMMenuTypes[WOACMMenuTypes.length] = {id:\"ItemMenu\""));
			Assert.Equal(1, Count(html, "WOACMMenuTypes[WOACMMenuTypes.length] = {id:\"CellMenu\""));
			Assert.Contains("descs[descs.length] = {id:\"North\", type:\"ItemMenu\"};", html);
			Assert.Contains("descs[descs.length] = {id:\"A1\", type:\"CellMenu\"};", html);
			Assert.Contains("descs[descs.length] = {id:\"South\", type:\"ItemMenu\"};", html);
			Assert.Contains("__doPostBack = function", html);

			// The separator @#^ splits the ID into a and b, and Args keeps the raw argument.
			ContextMenuEventArgs raised = null;
			menus.ContextMenuEvent += (sender, args) => raised = args;
			((IPostBackEventHandler)page.FindControl(ContextMenus.MENU_ID)).RaisePostBackEvent("a@#^b");
			Assert.Equal(new[] { "a", "b" }, ContextMenu.ParsePostBackArg(raised.ID));
			Assert.Equal("a@#^b", raised.Args);
		}

		[Fact]
		public void PostBackArgumentsAreSplitAndUnescaped()
		{
			// Escaped quotes are unescaped, and this string with two separators at its end gives
			// three parts, the last empty; an empty argument gives none.
			Assert.Equal(new[] { "it's", "say \"x\"", "" }, ContextMenu.ParsePostBackArg("it\\'s@#^say \\\"x\\\"@#^@#^"));
			Assert.Empty(ContextMenu.ParsePostBackArg(""));
			Assert.Equal("sort@#^North@#^up", ContextMenu.JoinPostBackArgs("sort", "North", "up"));
		}

		[Fact]
		public void ConfirmAsksOnceAfterThePageAndPostsBackOnlyWhenConfirmed()
		{
			TestPage page = new TestPage();
			page.Loading = p =>
			{
				// Two questions on one page: only the first reaches the output, as the single
				// confirm( count shows.
				Confirm.Show("Delete the slice \"Q1\"?", "DeleteButton");
				Confirm.Show("Another question?", "OtherButton");
			};
			string html = Serve(page);

			string script = "<script language='javascript'>var confirmed = true;confirmed = confirm( \"Delete the slice \\\"Q1\\\"?\" );" +
				"if (confirmed){var postBackData = \"test\";__doPostBack(\"DeleteButton\", postBackData);}</script>";
			// The script comes after the closing html tag and posts back to DeleteButton only when
			// the user agrees.
			Assert.EndsWith("</html>" + script, html);
			Assert.Equal(1, Count(html, "confirm("));
			Assert.Contains("__doPostBack = function", html);
		}

		[Fact]
		public void FocusScriptIsRegisteredOncePerPage()
		{
			TestPage page = new TestPage();
			page.Loading = p =>
			{
				Utility.SetControlFocus(p, "Name");
				// The second call, with the form, adds no script; only Name is focused.
				Utility.SetControlFocus(p, p.Form);
			};
			string html = Serve(page);

			Assert.Contains("<script language='javascript'>document.getElementById('Name').focus();</script>", html);
			Assert.Equal(1, Count(html, ".focus()"));
		}

		[Fact]
		public void OnlyTheOwnerEditsAPrivateBookmark()
		{
			// The host makes alice the user the owner is compared with.
			new WebHost(new Page(), "alice");
			Bookmark bookmark = new Bookmark();
			bookmark.OwnerUserName = "alice";
			bookmark.Type = BookmarkScope.Private;
			Assert.True(Utility.CanEditBookmark(bookmark));

			bookmark.OwnerUserName = "bob";
			Assert.False(Utility.CanEditBookmark(bookmark));

			// Public lets alice edit bob's bookmark; null gives false rather than an exception.
			bookmark.Type = BookmarkScope.Public;
			Assert.True(Utility.CanEditBookmark(bookmark));
			Assert.False(Utility.CanEditBookmark(null));
		}

		[Fact]
		public void TempFolderIsTheApplicationsTempFolder()
		{
			new WebHost(new Page(), "alice");
			string temp = Path.Combine(WebHost.AppFolder, "Temp");
			// Deleting the folder first shows that reading TempFolder creates it.
			if (Directory.Exists(temp))
				Directory.Delete(temp, true);

			Assert.Equal(temp, WOAEnvironment.TempFolder.TrimEnd('/'));
			Assert.True(Directory.Exists(temp));
		}
	}
}
