using System;
using System.Collections;
using System.Data.OleDb;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using GARRETRA.OCT.UI.Shared;
using GARRETRA.OCT.Metadata;
using GARRETRA.OCT.CubeData;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// Registers an unload handler on the current page that writes a confirm script to the
	/// response.
	/// </summary>
	public class Confirm
	{
		// Pages of requests served at the same time write to it, so it is synchronized.
		private static Hashtable m_executingPages = Hashtable.Synchronized(new Hashtable());
		private Confirm(){}

		public static void Show(string sMessage, string postBackTo)
		{
			// The message and target are kept for the page until its Unload handler writes them,
			// so a second call on the same page adds no second handler.
			if (!m_executingPages.Contains (HttpContext.Current.Handler))
			{
				Page p = HttpContext.Current.Handler as Page;

				if (p!= null)
				{
					m_executingPages[p] = new string[] { sMessage, postBackTo };
					// ASP.NET writes __doPostBack only when a control asks for a post-back reference.
					p.GetPostBackEventReference(p);
					p.Unload += new EventHandler(ExecutingPage_Unload);
				}
			}
		}

		private static void ExecutingPage_Unload(object sender, EventArgs e)
		{
			string[] shown = (string[])m_executingPages[sender];
			m_executingPages.Remove(sender);
			string sMessage = shown[0];
			string postBackTo = shown[1];
	
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<script language='javascript'>" );
			sb.Append(@"var confirmed = true;");
			sb.Append(@"confirmed = confirm( """ + Utility.EscapeQuotesForJavascript(sMessage) + @""" );");
			sb.Append(@"if (confirmed)");
			sb.Append(@"{");
			sb.Append(@"var postBackData = ""test"";");
			sb.Append(@"__doPostBack(""" + postBackTo + @""", postBackData);");
			sb.Append(@"}");
			sb.Append("</" + "script>" );
			
			// Writes directly into the response during unload, after the page markup.
			HttpContext.Current.Response.Write( sb.ToString() );
		}
	}

}
