<%@ Page Language="C#" %>
<%@ Import Namespace="System.Configuration" %>
<%@ Import Namespace="System.Text" %>
<%@ Import Namespace="GARRETRA.OCT.Web.Utilities" %>
<script runat="server">
	// This page's own menu type: each menu describes one item, and contextmenus/ItemMenu.js
	// builds the menu and its Sort submenu.
	public class ItemMenu : ContextMenu
	{
		private string _itemId;

		public ItemMenu(Page page, string itemId) : base(page, "ItemMenu.js", "ItemMenuInit")
		{
			_itemId = itemId;
		}

		public override void GenerateJavaScript()
		{
			StringBuilder sb = BeginJavaScript();
			if (sb != null)
			{
				CreateStringLookupArray(sb, "    ", new string[,] { { "open", "Open" }, { "sort", "Sort" }, { "up", "Ascending" }, { "down", "Descending" } });
				EndAndRegisterJavaScript(sb, "    ", new JSMenuTypeObj("ItemMenu", ContextMenus.MENU_ID, "ItemMenuBuild", "ItemMenuBuildSubmenu", "ItemMenuDescs", "strings"));
			}
			// Every menu of the type adds its own item to the type's list.
			StringBuilder desc = new StringBuilder("<script language=JavaScript>var descs = ItemMenuDescs;");
			new JSMenuObj(_itemId, "ItemMenu").AppendJavaScript(desc);
			Page.RegisterStartupScript(ScriptKey + _itemId, desc.Append("</" + "script>").ToString());
		}
	}

	void Page_Load(object sender, EventArgs e)
	{
		ViewerSettings settings = (ViewerSettings)ConfigurationSettings.GetConfig("viewerSettings");
		Heading.InnerText = settings.PageHeader.Title;

		ContextMenus menus = new ContextMenus(this);
		menus.ContextMenuEvent += new ContextMenuEventHandler(Menus_ContextMenuEvent);
		Controls.AddAt(Controls.IndexOf(Form) + 1, menus);
		foreach (string item in new string[] { "North", "South", "East" })
			new ItemMenu(this, item).GenerateJavaScript();
	}

	void Menus_ContextMenuEvent(object sender, ContextMenuEventArgs args)
	{
		Chosen.InnerText = "Chosen: " + String.Join(", ", ContextMenu.ParsePostBackArg(args.ID));
	}
</script>
<html>
<head><title>Context menus</title></head>
<body>
<h1 id="Heading" runat="server"></h1>
<form id="MainForm" runat="server">
<p>Right-click an item:</p>
<ul>
	<li id="North">North</li>
	<li id="South">South</li>
	<li id="East">East</li>
</ul>
<p id="Chosen" runat="server"></p>
</form>
</body>
</html>
