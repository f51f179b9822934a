using System;
using System.Text;
using System.Collections;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
    /// Class for Javascript objects
	/// </summary>
    public class JSCustomObj : JSObj
	{
        /// <summary>Array of JSCustomObjVar instances</summary>
        protected ArrayList _Vars;

        /// <summary>
        /// Constructor
        /// </summary>
        public JSCustomObj()
		{
            _Vars = new ArrayList();
		}

        /// <summary>
        /// Append Javascript to a stringbuilder
        /// </summary>
        /// <param name="sb">StringBuilder used to build Javascript string</param>
        public override void AppendJavaScript (StringBuilder sb)
        {
            // Writes each variable comma-separated inside braces, in the order they were added; no
            // variables yields "{}".
            sb.Append("{");

            bool first = true;
            // Every entry in _Vars must be a JSCustomObjVar, or this cast fails at run time.
            foreach(JSCustomObjVar v in _Vars) {
                if(first == true) {
                    first = false;
                } else {
                    sb.Append(", ");
                }

                v.AppendJavaScript(sb);
            }

            sb.Append("}");
        }
	}

    /// <summary>
    /// Class for Javascript menu descriptor objects
    /// </summary>
    public class JSMenuObj : JSCustomObj
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Menu id</param>
        /// <param name="type">Menu type</param>
        public JSMenuObj ( string id, string type )
        {
            // The id and type entries always come first, in this order, ahead of anything added
            // later.
            _Vars.Add (new JSCustomObjVar ("id", new JSString(id)));
            _Vars.Add (new JSCustomObjVar ("type", new JSString(type)));
        }

        /// <summary>
        /// Append Javascript to a stringbuilder
        /// </summary>
        /// <param name="sb">StringBuilder used to build Javascript string</param>
        public override void AppendJavaScript ( StringBuilder sb )
        {
            // Emits a whole statement that appends to a client array named descs, which must
            // already exist in the page script.
            sb.Append ("descs[descs.length] = ");
            base.AppendJavaScript(sb);
            sb.AppendFormat(";{0}",Environment.NewLine);
        }
    }
}
