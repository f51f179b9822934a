using System.Text;

namespace GARRETRA.OCT.Web.Utilities
{
    /// <summary>
    /// Class for Javascript arrays
    /// </summary>
    public class JSArray : JSObj
    {
        /// <summary>JSObj instance array</summary>
        protected JSObj[] _Objs;
        /// <summary>
        /// JSObj instance array
        /// </summary>
        public JSObj[] Objs { get { return _Objs; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objs">JSObj instance array</param>
        public JSArray ( JSObj[] objs )
        {
            _Objs = objs;
        }

        /// <summary>
        /// Append Javascript to a stringbuilder
        /// </summary>
        /// <param name="sb">StringBuilder used to build Javascript string</param>
        public override void AppendJavaScript (StringBuilder sb)
        {
            // Writes elements comma-separated inside brackets; an empty array yields "[]".
            sb.Append('[');

            bool first = true;
            // A null element in the array throws here, because each element is asked to write
            // itself.
            foreach(JSObj o in _Objs)
            {
                if(first == false) {
                    sb.Append(", ");
                } else {
                    first = false;
                }
                o.AppendJavaScript(sb);
            }
            
            sb.Append(']');
        }
    }
}
