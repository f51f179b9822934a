// Stand-in for Microsoft.ApplicationBlocks.ExceptionManagement, which no registry serves:
// Publish writes the exception's details to System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace Microsoft.ApplicationBlocks.ExceptionManagement
{
	public sealed class ExceptionManager
	{
		private ExceptionManager()
		{
		}

		public static void Publish(Exception exception)
		{
			Trace.WriteLine(exception.ToString(), typeof(ExceptionManager).FullName);
		}
	}
}
