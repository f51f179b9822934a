/*
 * Builds the startup script for one kind of client-side context menu, and splits the post-back
 * argument string that the menu sends back. BeginJavaScript opens the script: it loads the menu's
 * script file and starts an init function. CreateStringLookupArray and CreateImageCacheCalls
 * append lines into that function's body. EndAndRegisterJavaScript adds the menu type object,
 * closes the function and registers the script under a key that belongs to the concrete subclass.
 * On the way back, arguments joined with ArgSep by JoinPostBackArgs are taken apart by
 * ParsePostBackArg and FindNextArg.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;

namespace GARRETRA.OCT.Web.Utilities
{
	public abstract class ContextMenu
	{
		/// <summary>
		/// The separator placed between post-back arguments. An argument that itself contains this
		/// sequence comes back split into two.
		/// </summary>
		public static string ArgSep = "@#^";

		private System.Web.UI.Page _Page;
		private string _JavaScriptFile;
		private string _InitFunctionName;

		public System.Web.UI.Page Page
		{
			get
			{
				return _Page;
			}
		}

		public string InitFunctionName
		{
			get
			{
				return _InitFunctionName;
			}
		}

		public ContextMenu(Page page, string javaScriptFile, string initFunctionName)
		{
			_Page = page;
			_JavaScriptFile = javaScriptFile;
			_InitFunctionName = initFunctionName;

			ContextMenus.RegisterMenu(this);
		}

		public abstract void GenerateJavaScript();

		public string ScriptKey
		{
			get
			{
				// The key is built from the concrete subclass name, so all instances of one
				// subclass on a page share it. ASP.NET keeps only the first startup script
				// registered under a given key.
				return GetType().FullName + "Script";
			}
		}

		public bool ScriptRegistered
		{
			get
			{
				return Page.IsStartupScriptRegistered(ScriptKey);
			}
		}

		public StringBuilder BeginJavaScript()
		{
			// Returns null once the script is registered, so callers must check for null before
			// appending to the builder.
			if (ScriptRegistered)
				return null;

			StringBuilder sb = new StringBuilder();
			// The script file is loaded from the contextmenus folder under the application root.
			// For example, ApplicationPath /app and file menu.js give /app/contextmenus/menu.js.
			sb.AppendFormat("<script language=JavaScript src=\"{0}/contextmenus/{1}\"></script>{2}", HttpContext.Current.Request.ApplicationPath, _JavaScriptFile, Environment.NewLine);
			sb.AppendFormat("<script language=JavaScript>{0}", Environment.NewLine);
			sb.AppendFormat("function {0}(){1}", _InitFunctionName, Environment.NewLine);
			// In a format string "{{" writes a single brace, so this line opens the init function
			// body.
			sb.AppendFormat("{{{0}", Environment.NewLine);

			return sb;
		}

		public void EndAndRegisterJavaScript(StringBuilder sb, string prefix, JSMenuTypeObj menuTypeObj)
		{
			sb.Append(Environment.NewLine);

			// Menu Type definition, appended to the managers list
			menuTypeObj.AppendJavaScript(sb, prefix);

			// "}}" writes the single closing brace that matches the one opened in BeginJavaScript.
			sb.AppendFormat("}}{0}", Environment.NewLine);
			sb.AppendFormat("</script>{0}", Environment.NewLine);

			Page.RegisterStartupScript(ScriptKey, sb.ToString());
		}

		public void CreateStringLookupArray(StringBuilder sb, string prefix, string[,] strings)
		{
			sb.Append(Environment.NewLine);

			sb.AppendFormat("{0}var strings = [{1}", prefix, Environment.NewLine);
			// GetLength(0) counts rows, and each row contributes the pair in its first two
			// columns. For example, two rows give two lines, with a comma after the first only.
			int stringCount = strings.GetLength(0);
			for (int i = 0; i < stringCount; i++)
			{
				sb.AppendFormat("{0}    [\"{1}\", \"{2}\"]", prefix, strings[i,0], strings[i,1]);
				// No comma is written after the last row, so the array literal has no trailing
				// comma.
				if (i != (stringCount - 1))
					sb.Append(",");
				sb.Append(Environment.NewLine);
			}
			sb.AppendFormat("{0}];{1}", prefix, Environment.NewLine);

		}

		public void CreateImageCacheCalls(StringBuilder sb, string prefix, params string[] images)
		{
			sb.Append(Environment.NewLine);
			foreach (string img in images)
				sb.AppendFormat("{0}WOACMCacheImage(\"{1}\", 1);{2}", prefix, img, Environment.NewLine);
		}

		public static string[] ParsePostBackArg(string allArgs)
		{
			System.Collections.ArrayList argList = new System.Collections.ArrayList();

			string singleArg = string.Empty;
			int start = 0;

			// The loop ends when FindNextArg returns null. For example, "a@#^b" yields "a" and
			// then "b". A leading separator gives an empty first argument, and an empty input
			// gives an empty array.
			while ((singleArg = FindNextArg(allArgs, ref start)) != null)
			{
				singleArg = Utility.UnescapeQuotesFromJavascript(singleArg);
				argList.Add(singleArg);
			}

			return (string[])argList.ToArray(typeof(string));
		}
		
		private static string FindNextArg(string allArgs, ref int nextStart)
		{
			// Once the position reaches the end, nothing more is returned, so "a@#^" gives only
			// "a" and drops the empty argument after the final separator.
			if (nextStart >= allArgs.Length)
				return null;

			int locSep = allArgs.IndexOf(ArgSep, nextStart);
			
			string arg = null;
			if (locSep >= 0)
			{
				arg = allArgs.Substring(nextStart, locSep - nextStart);
				// The next search starts just past the separator, skipping all three of its
				// characters.
				nextStart = locSep + ArgSep.Length;
			}
			else
			{
				arg = allArgs.Substring(nextStart);
				nextStart = allArgs.Length;
			}

			return arg;
		}

		public static string JoinPostBackArgs(params string[] args)
		{
			// ParsePostBackArg reverses this join, except that an empty last argument does not
			// come back.
			return String.Join(ArgSep, args);
		}

		public class JSMenuTypeObj : JSCustomObj
		{
			public JSMenuTypeObj(string id, string postBackTo, string buildMenuFunc, string buildSubmenuFunc, string descsRef, string stringsRef)
			{
				_Vars.Add(new JSCustomObjVar("id", new JSString(id)));
				_Vars.Add(new JSCustomObjVar("postBackTo", new JSString(postBackTo)));
				_Vars.Add(new JSCustomObjVar("buildMenu", new JSRef(buildMenuFunc)));
				_Vars.Add(new JSCustomObjVar("buildSubmenu", new JSRef(buildSubmenuFunc)));
				_Vars.Add(new JSCustomObjVar("descs", new JSRef(descsRef)));
				_Vars.Add(new JSCustomObjVar("strings", new JSRef(stringsRef)));
			}

			public void AppendJavaScript(StringBuilder sb, string prefix)
			{
				// Assigning at index length appends the object to the end of the WOACMMenuTypes
				// array.
				sb.AppendFormat("{0}WOACMMenuTypes[WOACMMenuTypes.length] = ", prefix);
				AppendJavaScript(sb);
				sb.AppendFormat(";{0}", Environment.NewLine);
			}
		}
	}
}
