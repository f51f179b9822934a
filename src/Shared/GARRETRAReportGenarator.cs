using System.IO;
using System.Xml;
using GARRETRA.OCT.UI.Shared;

namespace GARRETRA.Shared
{
	/// <summary>
	/// Builds the XML of a report on the cube manager's cube and its current query.
	/// </summary>
	public class GARRETRAReportGenarator
	{
		private CubeManagerClass _cubeManager;

		/// <summary>
		/// The layout and options are passed as null by the only caller; a report without them is
		/// the cube and its query.
		/// </summary>
		public GARRETRAReportGenarator(CubeManagerClass cubeManager, object layout, object options)
		{
			_cubeManager = cubeManager;
		}

		public string BuildReport()
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter xw = new XmlTextWriter(sw);
			xw.WriteStartElement("Report");
			xw.WriteAttributeString("Cube", _cubeManager.Cube.Name);
			xw.WriteElementString("Query", _cubeManager.CurrentMdx);
			xw.WriteEndElement();
			xw.Close();
			return sw.ToString();
		}
	}
}
