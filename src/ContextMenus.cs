/*
 * Renders two hidden menu containers, each a div with an empty table plus an iframe shim, one for
 * the menu and one for the submenu, and turns post-backs into ContextMenuEvent. Menus are added
 * with the static RegisterMenu, which finds this control among the current page's top-level
 * controls. At PreRender the control registers one script block that loads ContextMenu.js and
 * defines WOACMInitInitFuncs, which lists each registered menu's init function. So menus must be
 * registered before PreRender to be included.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// This is the delegate for the ContextMenuEvent.
	/// </summary>
	public delegate void ContextMenuEventHandler( object sender, ContextMenuEventArgs args );

	public class ContextMenus : Literal, IPostBackEventHandler
	{
		public const string MENU_ID = "WOACMContextMenuID";
		public const string SUBMENU_ID = "WOACMContextSubmenuID";

		private ArrayList _Menus;
		private Page _Page;

		/// <summary>
		/// This event is fired when a context menu item is selected.
		/// </summary>
		public event ContextMenuEventHandler ContextMenuEvent;

		protected void OnContextMenuEvent( ContextMenuEventArgs args )
		{
			if (ContextMenuEvent != null)
				ContextMenuEvent( this, args );
		}

		public ContextMenus(Page page)
		{
			StringBuilder sb = new StringBuilder();

			// {0} is used twice, as the div id and as the prefix of the shim iframe's id, so each
			// container's shim is named after it, e.g. "WOACMContextMenuIDShim".
			string format = @"<div id={0} class=WOACMDiv onmouseover=""WOACMHandleMenuMouseOver(event)"" onmouseout=""WOACMHandleMenuMouseOut(event)"" onmouseup=""WOACMHandleMenuMouseUp(event)""><table class=WOACMTable cellSpacing=0></table></div><iframe id=""{0}Shim"" src=""javascript:false;"" scrolling=""no"" frameborder=""0""style=""position:absolute; top:0px; left:0px; display:none;""></iframe>";
			sb.AppendFormat(format, MENU_ID);
			sb.AppendFormat(format, SUBMENU_ID);
			this.Text = sb.ToString();
					
			_Menus = new ArrayList();

			// Gives the control the same ID as the menu div's id.
			this.ID = MENU_ID;

			_Page = page;
		}

		public static void RegisterMenu( ContextMenu menu )
		{
			Page page = System.Web.HttpContext.Current.Handler as Page;
			ContextMenus cm = null;

			// Only the page's direct children are searched, and the first ContextMenus found is
			// used.
			foreach (Control ctl in page.Controls)
			{
				cm = ctl as ContextMenus;
				if (cm != null) break;
			}

			cm._Menus.Add( menu );
		}

		public void RegisterContextMenusScript()
		{
			// Keyed on the type's full name, so the block is written once per page however often
			// this runs.
			string script = typeof(ContextMenus).FullName + "_Begin";

			if (!_Page.IsClientScriptBlockRegistered(script))
			{
				StringBuilder sb = new StringBuilder();
				
				sb.AppendFormat( @"<script language=JavaScript src=""{0}/contextmenus/ContextMenu.js""></script>{1}",
					System.Web.HttpContext.Current.Request.ApplicationPath, Environment.NewLine );
				
				sb.AppendFormat( "<script language=JavaScript>{0}", Environment.NewLine );
				sb.AppendFormat( "function WOACMInitInitFuncs(){0}", Environment.NewLine );
				sb.AppendFormat( "{{{0}", Environment.NewLine );
				sb.AppendFormat( "    WOACMInitFuncs = new Array();{0}", Environment.NewLine );
				// Init functions go into the array in the order the menus were registered.
				foreach (ContextMenu menu in _Menus)
				{
					sb.AppendFormat( "    WOACMInitFuncs[WOACMInitFuncs.length] = {0};{1}", menu.InitFunctionName, Environment.NewLine );					
				}
				sb.Append( Environment.NewLine );
				// The application path is written inside single quotes as a JavaScript string.
				sb.AppendFormat( "    WOACMAppRootDir = '{0}';{1}",  System.Web.HttpContext.Current.Request.ApplicationPath, Environment.NewLine );
				sb.AppendFormat( "}}{0}", Environment.NewLine  );
				sb.AppendFormat( "</script>{0}", Environment.NewLine  );
				_Page.RegisterClientScriptBlock( script, sb.ToString() );
				// ASP.NET writes __doPostBack, which the menus post back with, only when a control
				// asks for a post-back reference.
				_Page.GetPostBackEventReference( this );
			}
		}

		protected override void OnPreRender(EventArgs args)
		{
			base.OnPreRender (args);
			
			RegisterContextMenusScript();
		}


		#region IPostBackEventHandler Members

		/// <summary>
		/// The post-back argument is passed unchanged into the event args.
		/// </summary>
		void IPostBackEventHandler.RaisePostBackEvent(string arg)
		{
			ContextMenuEventArgs args = new ContextMenuEventArgs( arg );
			OnContextMenuEvent( args );
		}

		#endregion
	}
}
