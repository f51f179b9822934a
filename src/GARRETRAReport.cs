using System;

using GARRETRA.OCT.UI.Shared;
using GARRETRA.Shared;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// Summary description for GARRETRAReport.
	/// </summary>
	public class GARRETRAReport : Element
	{
		/// <summary>
		/// Initialize a new GARRETRA Report object.
		/// </summary>
		public GARRETRAReport()
		{
			// Base name only; Add appends the number, for example "GARRETRA Report 1".
			_name = "GARRETRA Report";
			_type = ElementType.GARRETRAReport;
			_icon = @"images\sasreport.gif";
		}

		/// <summary>
		/// Build GARRETRA Report under current cubeManager.
		/// </summary>
		public string BuildGARRETRAReportXML(CubeManagerClass cubeManager)
		{	
			// Stays null if report generation throws, so callers get null instead of an exception.
			string xmlStr = null;
			try{
				GARRETRAReportGenarator reportGenarater = new GARRETRAReportGenarator(cubeManager,null,null);
				xmlStr = reportGenarater.BuildReport();
			}catch(Exception)
			{
			}

			return xmlStr;
		}
	}
}
