/*
 * Wraps a JavaScript expression or name that is emitted exactly as given.
 */
using System.Text;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// Summary description for JSRef.
	/// </summary>
	public class JSRef : JSObj
	{
		protected string _Val;

		public string Val{ get{ return _Val; } }

		public JSRef( string val )
		{
			_Val = val;
		}

		/// <summary>
		/// Appends the text with no quoting or escaping.
		/// </summary>
		public override void AppendJavaScript( StringBuilder sb )
		{
			sb.Append( _Val );
		}
	}
}
