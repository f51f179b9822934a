using System;
using System.Configuration;
using System.Configuration.Internal;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;

namespace GARRETRA.OCT.Web.Utilities.Tests
{
	/// <summary>
	/// A request in this process, as ASP.NET gives it to a page: the current HttpContext, its user,
	/// and what the response writes.
	/// </summary>
	public class WebHost
	{
		public static readonly string AppFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
		public readonly StringWriter Output = new StringWriter();
		public readonly HttpContext Context;

		/// <summary>
		/// Under Mono the first use of System.Web hands the configuration over to the web
		/// configuration, which finds no Web.config outside a web host. This hands it back to the
		/// tests' App.config, which ConfigurationSettings reads in a program that is not a web site.
		/// </summary>
		public static void UseAppConfig()
		{
			HttpUtility.HtmlEncode("");
			Assembly configuration = typeof(ConfigurationManager).Assembly;
			IInternalConfigSystem appConfig = (IInternalConfigSystem)Activator.CreateInstance(configuration.GetType("System.Configuration.ClientConfigurationSystem"), true);
			typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { appConfig });
		}

		public WebHost(Page page, string userName)
		{
			AppDomain.CurrentDomain.SetData(".appPath", AppFolder);
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			Context = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", Output));
			Context.User = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
			Context.Handler = page;
			HttpContext.Current = Context;
		}
	}
}
