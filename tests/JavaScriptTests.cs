/*
 * Checks the JavaScript text written by the menu descriptor and value classes: a descriptor
 * becomes one line appending to descs, and arrays nest null, booleans, numbers, arrays and
 * objects.
 */
using System;
using Xunit;

namespace GARRETRA.OCT.Web.Utilities.Tests
{
	public class JavaScriptTests
	{
		[Fact]
		public void MenuDescriptorAppendsToTheDescsList()
		{
			JSMenuObj menu = new JSMenuObj("North", "Item\"Menu");

			Assert.Equal("descs[descs.length] = {id:\"North\", type:\"Item\\\"Menu\"};" + Environment.NewLine, menu.ToJS());
		}

		[Fact]
		public void ObjectAndArrayValuesAreWrittenAsJavaScript()
		{
			ContextMenu.JSMenuTypeObj type = new ContextMenu.JSMenuTypeObj("Item", "it's", "Build", "BuildSub", "descs", "strings");
			JSArray values = new JSArray(new JSObj[] { new JSNull(), new JSBool(true), new JSInt(-42), new JSArray(new JSObj[0]), type });

			// Function and array names are written bare, as identifiers, and the quote in it's is
			// escaped.
			Assert.Equal("[null, true, -42, [], {id:\"Item\", postBackTo:\"it\\'s\", buildMenu:Build, buildSubmenu:BuildSub, descs:descs, strings:strings}]", values.ToString());
		}
	}
}
