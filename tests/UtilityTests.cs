/*
 * Tests for the Utility helpers and WOAEnvironment folder helpers. Each test calls a static helper
 * and checks its output for UI string lookup, access keys, name validation, number parsing and
 * formatting, text escaping, product expiry and temp-folder cleanup.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebToolbar;
using Xunit;

namespace GARRETRA.OCT.Web.Utilities.Tests
{
	public class UtilityTests
	{
		public UtilityTests()
		{
			// xUnit builds a new instance for each test, so every test runs under the invariant
			// culture, where "1,234.5" has a comma group separator and a period decimal point.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		[Fact]
		public void UIStringsComeFromTheTranslateResources()
		{
			Assert.Equal("The query returned no records.", Utility.LookupUIString(Utility.EMPTY_EXCEPTION_ID));
			// Passing true replaces each space in the looked-up string with &nbsp;.
			Assert.Equal("The&nbsp;query&nbsp;returned&nbsp;no&nbsp;records.", Utility.LookupUIString(Utility.EMPTY_EXCEPTION_ID, true));
			Assert.Equal("Slice 1 (Sales)", string.Format(Utility.LookupUIString("EGProjectCubeChildName"), "Slice 1", "Sales"));
			// An id with no resource comes back as the id in square brackets.
			Assert.Equal("[NoSuchString]", Utility.LookupUIString("NoSuchString"));
		}

		[Fact]
		public void AccessKeyIsTheCharacterAfterTheFirstAmpersand()
		{
			TextBox box = new TextBox();
			TBFocusable tool = new TBFocusable();

			// An unknown id comes back in brackets, with its ampersand.
			Assert.Equal("[<span class=mnemonic>F</span>ile &Edit]", Utility.SetAccessKey("&File &Edit", box));
			// Only the first ampersand becomes the mnemonic span and the control's AccessKey;
			// "&Edit" keeps its ampersand.
			Assert.Equal("F", box.AccessKey);
			Assert.Equal("[<span class=mnemonic>V</span>iew]", Utility.SetAccessKey("&View", tool));
			Assert.Equal("V", tool.AccessKey);
			Assert.Equal("[File Edit]", Utility.NoAccessKey("&File &Edit"));

			string label, key;
			Utility.LookupAccessKey("Plain", out label, out key);
			Assert.Equal("[Plain]", label);
			// A label with no ampersand gives an empty key.
			Assert.Equal("", key);
		}

		[Fact]
		public void ValidateNameChecksLengthAndCharacters()
		{
			string name = "Sales 2024, Q1";
			// "Sales 2024, Q1" is 14 characters, so a limit of 14 passes and 13 fails.
			Assert.True(Utility.ValidateName(ref name, 14));
			Assert.Equal("Sales 2024, Q1", name);

			name = "Sales 2024, Q1";
			Assert.False(Utility.ValidateName(ref name, 13));

			// A surrogate pair counts as one character.
			name = "a\U0001F600";
			Assert.True(Utility.ValidateName(ref name, 2));

			name = "a<b>";
			Assert.False(Utility.ValidateName(ref name, 10));
			// A rejected name is HTML-encoded through the ref parameter.
			Assert.Equal("a&lt;b&gt;", name);

			name = "tab\there";
			// The tab control character is rejected.
			Assert.False(Utility.ValidateName(ref name, 10));
		}

		[Fact]
		public void DoubleParseLimitsPrecision()
		{
			double val;
			Assert.True(Utility.DoubleParse("1,234.5", out val));
			Assert.Equal(1234.5, val);
			Assert.True(Utility.DoubleParse("1.2345678901234E+5", out val));
			// A value with 14 significant digits is accepted and one with 15 is rejected, while a
			// large exponent such as E+300 is allowed.
			Assert.True(Utility.DoubleParse("12345678901234", out val));
			Assert.False(Utility.DoubleParse("123456789012345", out val));
			Assert.True(Utility.DoubleParse("1.5E+300", out val));
			Assert.False(Utility.DoubleParse("abc", out val));
			// A failed parse leaves val at 0.
			Assert.Equal(0, val);
		}

		[Fact]
		public void DoubleFormatSwitchesToExponentOutsideItsRange()
		{
			Assert.Equal("123,456.5", Utility.DoubleFormat(123456.5));
			Assert.Equal("0", Utility.DoubleFormat(0));
			// 1E+14 and -1E-15 are outside the grouped-number range, so they come back in exponent
			// form.
			Assert.Equal("1E+14", Utility.DoubleFormat(1E+14));
			Assert.Equal("-1E-15", Utility.DoubleFormat(-1E-15));
		}

		[Fact]
		public void TextHelpers()
		{
			// The limit of 10 includes the three dots, so 7 letters are kept.
			Assert.Equal("abcdefg...", Utility.ShortenCaption("abcdefghijk", 10));
			Assert.Equal("abcdefghij", Utility.ShortenCaption("abcdefghij", 10));

			string escaped = Utility.EscapeQuotesForJavascript("say \"it's\"");
			Assert.Equal("say \\\"it\\'s\\\"", escaped);
			Assert.Equal("say \"it's\"", Utility.UnescapeQuotesFromJavascript(escaped));

			Assert.Equal("a&nbsp;b&nbsp;", Utility.ReplaceSpacesWithNBSP("a b "));
			// Alpha 10 is dropped, and RGB 255, 128, 0 becomes #FF8000.
			Assert.Equal("#FF8000", Utility.ColorStyle(System.Drawing.Color.FromArgb(10, 255, 128, 0)));
		}

		[Fact]
		public void ProductIsPastItsExpiryDate()
		{
			Assert.Equal(new DateTime(2015, 1, 1), Utility.ExpireDate);
			Assert.True(Utility.IsProductExpired);
			Assert.True(Utility.DisplayProductExpireWarning);
		}

		[Fact]
		public void FoldersAreMadeAndCleanedUp()
		{
			string root = Path.Combine(Path.GetTempPath(), "woa-" + Guid.NewGuid().ToString("N"));
			string temp = Path.Combine(root, "a", "Temp");

			WOAEnvironment.EnsureFolderPathExists(temp);
			// A second call on an existing folder must not throw.
			WOAEnvironment.EnsureFolderPathExists(temp);
			File.WriteAllText(Path.Combine(temp, "export.zip"), "x");
			Directory.CreateDirectory(Path.Combine(temp, "keep"));
			File.WriteAllText(Path.Combine(temp, "keep", "inner.txt"), "x");

			// Cleanup removes only top-level files, so the "keep" subfolder and its file survive.
			WOAEnvironment.CleanUpTempDirectory(temp);

			Assert.Empty(Directory.GetFiles(temp));
			Assert.True(File.Exists(Path.Combine(temp, "keep", "inner.txt")));
			// A missing folder throws rather than being skipped.
			Assert.Throws<DirectoryNotFoundException>(() => WOAEnvironment.CleanUpTempDirectory(Path.Combine(root, "missing")));
			Directory.Delete(root, true);
		}
	}
}
