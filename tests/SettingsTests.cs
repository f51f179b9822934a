/*
 * Tests the viewerSettings section, read from the app config and, through Read, from XML passed
 * straight to ViewerSectionHandler.Create. Covered are the default server, a second Create on one
 * handler, clamping of the axis cache, the drill-through limit's fallback, history and bookmark
 * defaults, and a bad value.
 */
using System.Configuration;
using System.Xml;
using Xunit;

namespace GARRETRA.OCT.Web.Utilities.Tests
{
	public class SettingsTests
	{
		public SettingsTests()
		{
			WebHost.UseAppConfig();
		}

		private static ViewerSettings Read(string section)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(section);
			// Create is given a null parent and context and works from the section node alone.
			return (ViewerSettings)new ViewerSectionHandler().Create(null, null, doc.DocumentElement);
		}

		[Fact]
		public void AppConfigSectionIsRead()
		{
			ViewerSettings settings = (ViewerSettings)ConfigurationSettings.GetConfig("viewerSettings");

			Assert.Equal(2, settings.Servers.Count);
			// Here the default is the second server, not the first-server fallback used when none
			// is marked.
			Assert.Equal("second", settings.DefaultServer.Name);
			Assert.False(settings.DefaultServer.CredentialsRequired);
			Assert.Equal("olap", settings.DefaultServer.UserName);
			Assert.Equal("5451", ((ServerSettings)settings.Servers[0]).Port);
			Assert.Equal(10000, settings.Data.AxisCacheMaxSize);
			Assert.Equal(5000, settings.Data.AxisCacheNumRowsToRead);
			Assert.Equal(1000, settings.Data.NumRowsVisibleMax);
			Assert.Equal(10000u, settings.Data.MaximumRowsDrillThruLimit);
			Assert.Equal(10, settings.HistoryMax);
			Assert.Equal(30, settings.Bookmark.ExpireAfter);
			Assert.Equal("Cube Viewer", settings.PageHeader.Title);
			Assert.False(settings.PageHeader.LogoVisible);
			Assert.False(settings.Graph.Enable);
			Assert.Equal("graph/viewer.exe", settings.Graph.Codebase);
			// Configured on, but the ESRI assembly is not on this machine.
			Assert.False(settings.Esri.Enable);
		}

		[Fact]
		public void DefaultServerIsTheFirstWhenNoneIsMarked()
		{
			// The XML comment between servers is skipped; with none marked the first is the
			// default, and with no servers there is none.
			ViewerSettings settings = Read("<viewerSettings><servers><server name='a'/><!-- b --><server name='b'/></servers></viewerSettings>");

			Assert.Equal("a", settings.DefaultServer.Name);
			Assert.Null(Read("<viewerSettings/>").DefaultServer);
		}

		[Fact]
		public void SecondCreateListsEachServerOnce()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<viewerSettings><servers><server name='a'/><server name='b'/></servers></viewerSettings>");
			ViewerSectionHandler handler = new ViewerSectionHandler();
			// Each Create gets its own clone; the second still lists the two servers once each,
			// carrying nothing over from the first.
			handler.Create(null, null, doc.DocumentElement.CloneNode(true));

			ViewerSettings second = (ViewerSettings)handler.Create(null, null, doc.DocumentElement.CloneNode(true));

			Assert.Equal(2, second.Servers.Count);
		}

		/// <summary>
		/// As these cases show, the size has a floor of 10 and the rows lie between 5 and half the
		/// size: 5 and 1 give 10 and 5, and 100 and 100 give rows 50.
		/// </summary>
		[Theory]
		[InlineData("5", "1", 10, 5)]
		[InlineData("100", "100", 100, 50)]
		[InlineData("1000", "4", 1000, 5)]
		public void DataCacheIsClamped(string maxSize, string rowsToRead, int expectedSize, int expectedRows)
		{
			DataSettings data = Read("<viewerSettings><data axisCacheMaxSize='" + maxSize + "' axisCacheNumRowsToRead='" + rowsToRead + "'/></viewerSettings>").Data;

			Assert.Equal(expectedSize, data.AxisCacheMaxSize);
			Assert.Equal(expectedRows, data.AxisCacheNumRowsToRead);
		}

		/// <summary>
		/// Zero, negative and unparsable limits give 2000; 500 is kept.
		/// </summary>
		[Theory]
		[InlineData("0", 2000u)]
		[InlineData("-3", 2000u)]
		[InlineData("many", 2000u)]
		[InlineData("500", 500u)]
		public void DrillThroughLimitFallsBackOutsideItsRange(string limit, uint expected)
		{
			Assert.Equal(expected, Read("<viewerSettings><data maxRowsDrillThruLimit='" + limit + "'/></viewerSettings>").Data.MaximumRowsDrillThruLimit);
		}

		[Fact]
		public void HistoryAndBookmarkFallBackToTheirDefaults()
		{
			// A max of 7 is kept, while an expiry of 0 days falls back to 60.
			ViewerSettings settings = Read("<viewerSettings><history max='7'/><bookmark expireDaysAfterLastAccess='0'/></viewerSettings>");

			Assert.Equal(7, settings.HistoryMax);
			Assert.Equal(60, settings.Bookmark.ExpireAfter);
		}

		[Fact]
		public void BadValueFailsTheWholeSection()
		{
			// An unparsable boolean throws ConfigurationException instead of defaulting that one
			// value.
			Assert.Throws<ConfigurationException>(() => Read("<viewerSettings><graph enable='maybe'/></viewerSettings>"));
		}
	}
}
