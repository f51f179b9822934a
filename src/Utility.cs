using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebToolbar;

using GARRETRA.OCT.CubeUtilities;

namespace GARRETRA.OCT.Web.Utilities
{
    /// <summary>
    /// Miscellaneous helper functions for the web viewer.
    /// </summary>
    public class Utility
    {

        public static string EMPTY_EXCEPTION_ID = "QueryResultsNoRecords";

        private static ResourceManager rm = new ResourceManager("GARRETRA.OCT.Web.Utilities.Translate", typeof(Utility).Assembly);

        #region Double Validation

        /// <summary>DoubleMaxPrecision - the maximum number of digits a double value can have</summary>
        public static int DoubleMaxPrecision = 14;

        /// <summary>TooLargeForCommas - if the double is >= this number, we should use scientific notation</summary>
        public static double DoubleTooLargeForCommas = 1E+14;

        /// <summary>SmallestForCommas - if the double is &lt; this number, we should use scientific notation</summary>
        public static double DoubleSmallestForCommas = 1E-14;

        /// <summary>Number styles accepted by DoubleParse</summary>
        public static NumberStyles DoubleNumberStyle = NumberStyles.Float | NumberStyles.AllowThousands |
                                            NumberStyles.AllowTrailingSign | NumberStyles.AllowCurrencySymbol;
        
        #endregion Double Validation

        /// <summary>
        /// Replace spaces with '&amp;nbsp;'
        /// </summary>
        /// <param name="str">String to modify</param>
        /// <returns>String with spaces replaced</returns>
        public static string ReplaceSpacesWithNBSP(string str)
        {
            string tmpStr = str;
            int i = -1;

            // Replaces one space per pass, rescanning from the start, since each pass rebuilds the
            // string; a null input throws.
            while ((i = tmpStr.IndexOf(' ')) != -1)
            {
                tmpStr = tmpStr.Substring(0, i) +
                    "&nbsp;" +
                    ((i != tmpStr.Length - 1) ? tmpStr.Substring(i + 1) : String.Empty);
            }
            return tmpStr;
        }

        /// <summary>
        /// Set control focus using javascript
        /// </summary>
        /// <param name="page">Page containing control to focus</param>
        /// <param name="controlToFocus">Control to focus</param>
        public static void SetControlFocus(System.Web.UI.Page page, System.Web.UI.Control controlToFocus)
        {
            SetControlFocus(page, controlToFocus.ClientID);
        }

        /// <summary>
        /// Set control focus using javascript
        /// </summary>
        /// <param name="page">Page containing control to focus</param>
        /// <param name="id">clientside id of control to focus</param>
        public static void SetControlFocus(System.Web.UI.Page page, string id)
        {
            StringBuilder startUpScript = new StringBuilder();
            startUpScript.Append("<script language='javascript'>");
            // The id goes into a single-quoted script string unescaped, so it must not contain a
            // quote.
            startUpScript.Append("document.getElementById('" + id + "').focus();");
            startUpScript.Append("</script>");
            // Registered under the fixed key "focus", so only the first focus request per page
            // takes effect.
            page.RegisterStartupScript ("focus", startUpScript.ToString());
        }

        /// <summary>
        /// Get a css style string "#RRGGBB" for a System.Drawing.Color
        /// </summary>
        /// <param name="color">Color to convert</param>
        /// <returns>css color string</returns>
        public static string ColorStyle (Color color)
        {
            // Alpha is dropped; for example, red 255, green 128, blue 0 gives "#FF8000".
            return String.Format("#{0:X2}{1:X2}{2:X2}",color.R,color.G,color.B);
        }

        /// <summary>
        /// Lookup a UI string for a given string id
        /// </summary>
        /// <param name="id">String id used to look up string</param>
        /// <param name="nbsp">If true, replace spaces with &amp;nbsp;</param>
        /// <returns>String in resources for key id or "[id]" if not found.
        /// nbsp replacement of spaces is optional</returns>
        public static string LookupUIString(string id, bool nbsp)
        {
            string ret = rm.GetString(id);
            if (ret == null)
            {
                // A missing key yields the id in brackets, so the result is never null and callers
                // can use it directly.
                ret = String.Format("[{0}]",id);
            }
            if (nbsp && ret != null)
            {
                ret = ReplaceSpacesWithNBSP (ret);
            }
            return ret;
        }

        /// <summary>
        /// Lookup a UI string for a given string id without replacing spaces
        /// </summary>
        /// <param name="id">String id used to look up string</param>
        /// <returns>String in resources for key id or "[id]" if not found</returns>
        public static string LookupUIString(string id)
        {
            return Utility.LookupUIString(id, false);
        }

        public static string SetAccessKey ( string id, WebControl control )
        {
            string label, accessKey;
            
            // Reads the label with the mnemonic marked up; the access key is set only when the
            // label has a character after '&'.
            Utility.LookupAccessKey ( id, out label, out accessKey );

            if(accessKey.Length > 0 && control != null)
            {
                control.AccessKey = accessKey;
            }

            return label;
        }

        public static string SetAccessKey ( string id, TBFocusable control )
        {
            string label, accessKey;
            
            Utility.LookupAccessKey ( id, out label, out accessKey );

            if(accessKey.Length > 0 && control != null)
            {
                control.AccessKey = accessKey;
            }

            return label;
        }

        /// <summary>
        /// Get a UI string for id and remove the mnemonic '&amp;' characters
        /// </summary>
        /// <remarks>This is for use with resouce string that have isn't converted
        /// </remarks>
        /// <param name="id">String id used to look up string</param>
        public static string NoAccessKey ( string id )
        {
            string label = Utility.LookupUIString ( id, false );

            // Removes every '&', not just the first, so labels that need a literal ampersand lose
            // it.
            return label.Replace("&", "");
        }

        /// <summary>
        /// Convert a mnemonic UI string to have underlined accessKey.
        /// </summary>
        /// <param name="id">String id source string</param>
        /// <param name="label">(out) HTML string with accessKey "mnemonic" span tags</param>
        /// <param name="accessKey">(out) accessKey string</param>
        public static void LookupAccessKey ( string id, out string label, out string accessKey )
        {
            label = Utility.LookupUIString ( id, false );

            // Only the first '&' is treated as the mnemonic; for "&File", the key is "F" and the
            // label becomes a span around F followed by "ile".
            int i = label.IndexOf('&');
            accessKey = String.Empty;
            if(i != -1)
            {
                string prefix = label.Substring(0,i);
                string keyLabel = String.Empty;
                int kp = i+1;
                // A trailing '&' gives an empty key and drops the ampersand from the label.
                if(label.Length > kp)
                {
                    accessKey = label[kp].ToString();
                    keyLabel = "<span class=mnemonic>" + accessKey + "</span>";
                }
                int sp = kp+1;
                string suffix = String.Empty;
                if(label.Length > sp)
                {
                    suffix = label.Substring(sp);
                }
                label = prefix + keyLabel + suffix;
            }
        }

        /// <summary>
        /// Product Expiration Date
        /// </summary>
        public static DateTime ExpireDate
        {
            get
            {
                return new DateTime(2015,1,1); //Set expire date to 01/01/2015
            }
        }

        /// <summary>
        /// Test if the current date is past the expiration date for this product.
        /// </summary>
        public static bool IsProductExpired
        {
            get
            {
                // Compares against local server time, so the cut-over follows the server's clock
                // and time zone.
                return ( DateTime.Now > Utility.ExpireDate );
            }
        }

        /// <summary>
        /// A warning message should appear 30 days prior.
        /// </summary>
        public static bool DisplayProductExpireWarning
        {
            get
            {
                // True from 30 days before the expiry date onward, and remains true after expiry.
                return ( DateTime.Now > Utility.ExpireDate.Subtract(new System.TimeSpan(30,0,0,0)) );
            }
        }

        /// <summary>
        /// Check if we are allowed to edit a bookmark
        /// </summary>
        /// <param name="bm">Bookmark to edit</param>
        /// <returns>Whether or not the bookmark can be edited by the Analyzer</returns>
        public static bool CanEditBookmark(Bookmark bm)
        {
            if (bm == null)
            {
                return false;
            }

            bool result = true;

            // Only private bookmarks are limited to their owner; all other scopes can be edited by
            // anyone.
            if (bm.Type == BookmarkScope.Private)
            {
                string userName = HttpContext.Current.User.Identity.Name;
                // An ordinal case-sensitive match is not used; CompareTo uses the current culture,
                // and a null owner name throws.
                result = bm.OwnerUserName.CompareTo(userName) == 0;
            }

            return result;
        }

        /// <summary>
        /// Test that names contain complete characters, not multiple charactes (which
        /// causes a Javascript error).
        /// </summary>
        /// <param name="name">The name to test.</param>
        /// <param name="maxLen">The maximum length of a name.</param>
        /// <returns>True if the name is valid.</returns>
        public static bool ValidateName(ref string name, int maxLen)
        {
            bool valid = true;

            // Use TextElementEnumerator to deal with unicode pairs.
            TextElementEnumerator te = 
                StringInfo.GetTextElementEnumerator(name);

            // Reset the iterator
            te.Reset();

            // Iterate through the textElementArray
            int len = 0;
            // Counts text elements, so a surrogate pair or a combining sequence counts as one
            // toward maxLen.
            while ( te.MoveNext() )
            {
                // Stops at the first element beyond maxLen, so a name exactly maxLen elements long
                // passes.
                if ( ( ++len > maxLen ) )
                {
                    valid = false;
                    break;
                }

                string text = te.GetTextElement();
                // Only single-char elements are checked; multi-char elements such as surrogate
                // pairs pass.
                if ( text.Length == 1 )
                {
                    // Ensure the character is valid.
                    char c = text[0];

                    // Control characters and angle brackets fail the check even though '<' and '>'
                    // count as symbols.
                    if ( ! ( char.IsLetterOrDigit(c) || 
                        char.IsSeparator(c) ||
                        char.IsPunctuation(c) ||
                        char.IsSymbol(c) ) ||
                        c == '<' || c == '>' )
                    {
                        valid = false;
                        break;
                    }
                }
            }

            if ( ! valid )
            {
                // An invalid name is returned HTML-encoded through the ref parameter, so the
                // caller sees a changed value as well as false.
                name = HttpUtility.HtmlEncode(name);	
            }

            return valid;
        }

        /// <summary>
        /// Format value to be used within javascript as a cell value.
        /// </summary>
        /// <param name="val">Double value to format</param>
        /// <returns>Formatted valued</returns>
        public static string DoubleFormat(double val)
        {
            string valString = string.Empty;
            double vabs = Math.Abs(val);
            // Zero always uses the plain format; for example, 1E+14 and 1E-15 switch to exponent
            // form, while 123456.5 prints as "123,456.5".
            bool useCommasNotE = vabs < DoubleTooLargeForCommas &&
                (vabs == 0.0 || vabs >= DoubleSmallestForCommas);
            if ( useCommasNotE )
            {
                // The output uses the current culture's group and decimal separators.
                valString = val.ToString("##,###,###,###,##0.#################");
            }
            else
            {
                valString = val.ToString("0.###############E+0");
            }
            return valString;
        }

        /// <summary>
        /// Test if string is parsable to a double, but with a precision limit.
        /// </summary>
        /// <param name="str">String to test for conversion to double</param>
        /// <param name="val">Converted double</param>
        public static bool DoubleParse(string str, out double val)
        {
            bool valid = true;
            val = 0;
            try
            {
                // Parsing uses the current culture, so group and decimal separators follow that
                // culture.
                val = double.Parse(str, DoubleNumberStyle);
            }
            catch
            {
                valid = false;
            }
            if ( valid )
            {
                /* For meeting the old OCT spec , doubles are limited
                 * to 14 digits of precision. An exponent is allowed with
                 * an arbitrary number of digits */
                int len = 0;
                char[] chars = str.ToCharArray();
                // Counts every digit before any exponent, including leading zeros and fraction
                // digits; for example, "1,234.5" counts 5.
                foreach ( char c in chars )
                {
                    /* stop checking if we find exonent E */
                    if ( c == 'e' || c == 'E' ) 
                    {
                        break;
                    }
                    // char.IsNumber also accepts non-ASCII digits and numeric symbols, so these
                    // count toward the limit.
                    if ( char.IsNumber(c) ) 
                    {
                        ++len;
                    }
                }
                // More than 14 mantissa digits makes the value invalid even though it parsed.
                if ( len > DoubleMaxPrecision ) 
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Shorten the string for use in the viewer.
        /// </summary>
        /// <param name="caption">Caption to shorten</param>
        /// <param name="maxLen">Maximum length of the shortened caption</param>
        /// <returns>Shorten caption</returns>
        public static string ShortenCaption(string caption, int maxLen)
        {
            string result = caption;

            // maxLen must be at least 3, or Substring throws; for example, maxLen 10 keeps 7
            // characters followed by "...".
            if ( result.Length > maxLen )
            {
                result = caption.Substring(0, maxLen - "...".Length) + "...";
            }

            return result;
        }

        /// <summary>
        /// Utility function to escape quotes for an html string to be use as a javscript string
        /// </summary>
        /// <param name="str">String to escape</param>
        /// <returns>escaped version of the string</returns>
        public static string EscapeQuotesForJavascript(string str)
        {
            // Backslashes are not escaped first, so a backslash already before a quote changes the
            // meaning of the result.
            str = str.Replace("\"", "\\\"");
            str = str.Replace("'", "\\'");
            return str;
        }

        /// <summary>
        /// Remove escaping of single and double quotes - for use getting vals out of the DOM
        /// which are assumed to have been escaped first
        /// </summary>
        /// <param name="str">Escaped string</param>
        /// <returns>Unescaped string</returns>
        public static string UnescapeQuotesFromJavascript(string str)
        {
            // Reverses EscapeQuotesForJavascript only for text that held no backslash before a
            // quote.
            str = str.Replace("\\\"", "\"");
            str = str.Replace("\\'", "'");
            return str;
        }


        /// <summary>
        /// Utility function to add nowrap css wrapper to a string
        /// </summary>
        /// <param name="str">String to wrap</param>
        /// <returns>Wrapped string</returns>
        public static string AddNoWrapWrapper(string str)
        {
            // The text is not encoded; it must already be safe HTML.
            str = "<span style=\"white-space: nowrap;\">" + str + "</span>";
            return str;
        }

    }
}
