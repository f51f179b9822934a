/*
 * Renders a JavaScript value to text: ToString and ToJS both run the subclass's AppendJavaScript
 * on a new StringBuilder.
 */
using System.Text;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// Summary description for JSObj.
	/// </summary>
	public abstract partial class JSObj
	{
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			AppendJavaScript( sb );
			return sb.ToString();
		}

		public string ToJS()
		{
			return ToString();
		}
	}
}
