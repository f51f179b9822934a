/*
 * An application exception for the web viewer that can carry a NameValueCollection of extra
 * details besides the message and inner exception.
 */
using System;
using System.Collections.Specialized;
using System.Data.OleDb;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Web;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using GARRETRA.OCT.UI.Shared;
using GARRETRA.OCT.Metadata;
using GARRETRA.OCT.CubeData;

namespace GARRETRA.OCT.Web.Utilities
{
	public class WebViewerException: ApplicationException
	{
		public NameValueCollection MoreInfo
		{
			get{ return moreInfo; }
		}

		/// <summary>
		/// Stays null unless the three-argument constructor supplies it, so callers must check
		/// MoreInfo for null.
		/// </summary>
		private NameValueCollection moreInfo = null;

		public WebViewerException(){}

		public WebViewerException (string message)
			: base(message){}

		public WebViewerException (string message, Exception inner)
			: base(message, inner){}

		public WebViewerException (string message, Exception inner, NameValueCollection info)
			: base (message, inner)
		{
			moreInfo = info;
		}
	}
}
