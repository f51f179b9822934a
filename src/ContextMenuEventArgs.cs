/*
 * Holds one argument string as event data for its handlers.
 */
using System;

namespace GARRETRA.OCT.Web.Utilities
{
	public partial class ContextMenuEventArgs : System.EventArgs
	{
		public string Args;

		public ContextMenuEventArgs(string args)
		{
			Args = args;
			_id = args;
		}
	}

}
