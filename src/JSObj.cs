using System;
using System.Text;

namespace GARRETRA.OCT.Web.Utilities
{
    /// <summary>
    /// Base class for all Javascript objects
    /// </summary>
    public partial class JSObj
    {
        /// <summary>
        /// Append Javascript to a stringbuilder
        /// </summary>
        /// <param name="sb">StringBuilder used to build Javascript string</param>
        public virtual void AppendJavaScript ( StringBuilder sb )
        {
        }
    }

    /// <summary>
    /// Class for Javascript string objects
    /// </summary>
    public class JSString : JSObj
    {
        /// <summary>String value</summary>
        protected string _Val;
        /// <summary>
        /// String value
        /// </summary>
        public string Val
        {
            get { return _Val; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="val">String value</param>
        public JSString ( string val )
        {
            // The stored value is already escaped, so Val returns the escaped text rather than the
            // string passed in.
            _Val = Utility.EscapeQuotesForJavascript(val);
        }

        /// <summary>
        /// Append Javascript to a stringbuilder
        /// </summary>
        /// <param name="sb">StringBuilder used to build Javascript string</param>
        public override void AppendJavaScript ( StringBuilder sb )
        {
            // Only quotes are escaped; backslashes and line breaks in the value are written as
            // they stand.
            sb.AppendFormat("\"{0}\"", _Val);
        }
    }

    /// <summary>
    /// Class for Javascript null values
    /// </summary>
    public class JSNull : JSObj
    {
        /// <summary>
        /// Append Javascript to a stringbuilder
        /// </summary>
        /// <param name="sb">StringBuilder used to build Javascript string</param>
        public override void AppendJavaScript (StringBuilder sb)
        {
            // Emits the literal keyword with no quotes, so the client sees a real null rather than
            // a string.
            sb.Append("null");
        }
    }
}
