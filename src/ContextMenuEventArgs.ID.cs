using System;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// Summary description for ContextMenuEventArgs.
	/// </summary>
	public partial class ContextMenuEventArgs: EventArgs
	{
		/// <summary>
		/// Holds the postback argument exactly as it was received.
		/// </summary>
		string _id;
		public string ID{ get{ return _id; } }
	}
}
