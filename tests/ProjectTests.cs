/*
 * Checks how a project numbers its elements, exports, and writes its XML and report. Export meets
 * the Xceed licence refusal, which is published to Trace and rethrown to the caller. The project
 * XML links each child element to the cube by the cube's generated ID. SalesCube gives each test a
 * fresh cube manager with a name, open name and query.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Xml;
using GARRETRA.OCT.UI.Shared;
using Xunit;

namespace GARRETRA.OCT.Web.Utilities.Tests
{
	public class ProjectTests
	{
		private static CubeManagerClass SalesCube()
		{
			CubeManagerClass cubeManager = new CubeManagerClass();
			cubeManager.Cube = new Cube();
			cubeManager.Cube.Name = "Sales";
			cubeManager.Cube.OpenName = "Foodmart.Sales";
			cubeManager.CurrentMdx = "SELECT {[Measures].[Units]} ON COLUMNS FROM [Sales]";
			return cubeManager;
		}

		[Fact]
		public void EachKindIsNumberedApart()
		{
			SWOVProject project = new SWOVProject();
			project.Add(new Slice("q1"));
			project.Add(new DetailData("q2"));
			project.Add(new GARRETRAReport());
			project.Add(new Slice());
			// Slices, detail data and reports count apart, so the fourth element is Slice 2, not
			// Slice 4.
			Assert.Equal(new[] { "Slice 1", "Detail Data 1", "GARRETRA Report 1", "Slice 2" },
				new[] { 0, 1, 2, 3 }.Select(i => ((Element)project.Elements[i]).Name));
			Assert.Equal("q1", ((Element)project.Elements[0]).MDX);

			// Deleting Slice 2 does not free its number, so the next slice is Slice 3; Clear
			// restarts the count at 1.
			project.Delete(3);
			project.Add(new Slice());
			Assert.Equal("Slice 3", ((Element)project.Elements[3]).Name);

			project.Clear();
			project.Add(new Slice());
			Assert.Equal(1, project.Count);
			Assert.Equal("Slice 1", ((Element)project.Elements[0]).Name);
		}

		[Fact]
		public void ExportMeetsTheLicenceRefusalPublishesItAndThrowsIt()
		{
			new WebHost(new Page(), "alice");
			SWOVProject project = new SWOVProject();
			project.Add(new Slice("q1"));
			project.Add(new DetailData("q2"));
			project.Add(new GARRETRAReport());
			// GetTempFileName creates the file, so finally deletes it whether or not the assertion
			// holds.
			string path = Path.GetTempFileName();
			StringWriter published = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(published);
			// The listener captures what ExceptionManager.Publish writes to Trace; finally removes
			// it so later tests do not write into it.
			Trace.Listeners.Add(listener);
			try
			{
				// The caller is told that no project file was written.
				Assert.Throws<LicenseException>(() => project.CreateEGProject(project.Elements, SalesCube(), path));
			}
			finally
			{
				Trace.Listeners.Remove(listener);
				File.Delete(path);
			}

			// The published text is the exception's ToString, which begins with its full type name
			// and message.
			Assert.Contains("System.ComponentModel.LicenseException: The Xceed licence key was refused", published.ToString());
		}

		[Fact]
		public void ProjectXmlHoldsTheCubeAndItsChildren()
		{
			// The project as CreateEGProject builds it, written as it is behind the licence.
			CubeManagerClass cubeManager = SalesCube();
			OCTProjectSerializer project = new OCTProjectSerializer("Project", "alice");
			EGElementSerializer cube = new EGElementSerializer("Sales", "CUBE", "GARRETRA.EG.ProjectElements.Cube");
			cube.UserName = "alice";
			project.AddCube(cube, new EGCubeSerializer(cubeManager.Cube.OpenName, cubeManager.CurrentMdx, "", ""));
			EGElementSerializer slice = new EGElementSerializer("Slice 1 (Sales)", "CUBE_CHILD", "GARRETRA.EG.ProjectElements.CubeSlice");
			// The slice's SliceType is written as the enum's name; the detail child is built
			// without one, so its attribute is absent.
			project.AddCubeChild(slice, new EGCubeChildSerializer(cube.ID, "q1", new Slice().SliceType.ToString()));
			project.AddCubeChild(new EGElementSerializer("Detail Data 1 (Sales)", "CUBE_CHILD", "GARRETRA.EG.ProjectElements.CubeDetail"), new EGCubeChildSerializer(cube.ID, "q2"));

			StringWriter sw = new StringWriter();
			// No XML declaration is written, so the text is the single Project element that
			// LoadXml parses.
			project.WriteSerializationString(new XmlTextWriter(sw));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(sw.ToString());

			// The cube's element comes first, then the children in the order they were added.
			XmlNodeList elements = doc.DocumentElement.SelectNodes("Element");
			Assert.Equal("alice", doc.DocumentElement.GetAttribute("UserName"));
			Assert.Equal(3, elements.Count);
			Assert.Equal(cube.ID, elements[0].Attributes["ID"].Value);
			Assert.Equal("Foodmart.Sales", elements[0].SelectSingleNode("Cube/@OpenName").Value);
			Assert.Equal(cubeManager.CurrentMdx, elements[0].SelectSingleNode("Cube/Query").InnerText);
			Assert.Equal(slice.ID, elements[1].Attributes["ID"].Value);
			Assert.Equal("GARRETRA.EG.ProjectElements.CubeSlice", elements[1].Attributes["ClassName"].Value);
			// Each child points to the cube through ParentID, the cube element's generated ID.
			Assert.Equal(cube.ID, elements[1].SelectSingleNode("CubeChild/@ParentID").Value);
			Assert.Equal("ReturnDisplayedCrossaxes", elements[1].SelectSingleNode("CubeChild/@SliceType").Value);
			Assert.Equal("q2", elements[2].SelectSingleNode("CubeChild/Query").InnerText);
			Assert.Null(elements[2].SelectSingleNode("CubeChild/@SliceType"));
		}

		[Fact]
		public void ReportIsBuiltFromTheCubeAndItsQuery()
		{
			XmlDocument report = new XmlDocument();
			report.LoadXml(new GARRETRAReport().BuildGARRETRAReportXML(SalesCube()));

			Assert.Equal("Sales", report.DocumentElement.GetAttribute("Cube"));
			// The report's only text is the query, so InnerText equals it.
			Assert.Equal(SalesCube().CurrentMdx, report.DocumentElement.InnerText);
			// A cube manager without a cube yields null rather than an exception.
			Assert.Null(new GARRETRAReport().BuildGARRETRAReportXML(new CubeManagerClass()));
		}
	}
}
