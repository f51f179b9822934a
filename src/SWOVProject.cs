/*
 * Keeps an ordered list of project elements and names each one with a running number per element
 * type as it is added. CreateEGProject serializes a cube built from the cube manager, plus one
 * child per slice or detail-data element, into project.xml inside a zip archive written to the
 * given path. The counters are reset only by Clear. The static constructor sets the Xceed license
 * key before any instance or zip call is used.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using GARRETRA.OCT.UI.Shared;
using System.Xml;
using System.IO;
using System.Text;
using System.Web;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// Summary description for SWOVProject.
	/// </summary>
	public class SWOVProject
	{
		public const string XceedKey = "<XCEED_LICENSE_KEY>";

		private ArrayList _collection = new ArrayList();
		/// <summary>
		/// The three counters are independent, so the first slice and the first report are both
		/// numbered 1.
		/// </summary>
		private int _sliceID = 0;
		private int _garretraReportID = 0;
		private int _detailDataID = 0;		

		public SWOVProject()
		{
		}

		static SWOVProject()
		{
			// Both the zip and file-system libraries need the key before CreateEGProject opens an
			// archive.
			Xceed.Zip.Licenser.LicenseKey = XceedKey;
			Xceed.FileSystem.Licenser.LicenseKey = XceedKey;
		}

		public void Clear()
		{
			_collection.Clear();
			_sliceID = 0;
			_garretraReportID = 0;
			_detailDataID = 0;
		}

		/// <summary>
		/// The counters are not decreased, so numbers are never reused: after slices 1 and 2,
		/// deleting one and adding another gives 3.
		/// </summary>
		public void Delete( int index )
		{
			_collection.RemoveAt(index);
		}

		public int Count
		{
			get{ return _collection.Count; }
		}

		/// <summary>
		/// Add Element to element list.
		/// </summary>
		/// <param name="e">Element Object</param>
		public void Add( Element e )
		{
			string numberPart = string.Empty;
			switch (e.Type)
			{
				case ElementType.GARRETRAReport:
					_garretraReportID ++;
					numberPart = _garretraReportID.ToString();
					break;
				case ElementType.DetailData:
					_detailDataID ++;
					numberPart = _detailDataID.ToString();
					break;
				case ElementType.Slice:
					_sliceID ++;
					numberPart = _sliceID.ToString();
					break;
			}			
			// Appends a space and the number, e.g. "GARRETRA Report" becomes "GARRETRA Report 1"
			// for the first report.
			e.Name = e.Name + " " + numberPart;
			_collection.Add(e);
		}

		/// <summary>
		/// Returns the live list, so callers' changes affect the project directly.
		/// </summary>
		public ArrayList Elements
		{
			get{ return _collection; }
		}

		/// <summary>
		/// Create EG project for current elements.
		/// </summary>
		public void CreateEGProject(ArrayList elements, CubeManagerClass cubeManager, string path )
		{
			EGElementSerializer element = null;
			EGCubeChildSerializer childSerializer = null;			

			// The owner name comes from the current HTTP request's user, so this needs a request
			// context.
			OCTProjectSerializer projectSerializer = new OCTProjectSerializer( "Project", System.Web.HttpContext.Current.User.Identity.Name );			
			EGElementSerializer cubeSerializer = new EGElementSerializer( cubeManager.Cube.Name, "CUBE", @"GARRETRA.EG.ProjectElements.Cube" );
			cubeSerializer.UserName = System.Web.HttpContext.Current.User.Identity.Name;
			// The cube entry stores the cube's open name and the cube manager's current MDX.
			EGCubeSerializer cube = new EGCubeSerializer( cubeManager.Cube.OpenName.ToString(), cubeManager.CurrentMdx, "", "");
			projectSerializer.AddCube( cubeSerializer, cube );

			string childName = string.Empty;
			foreach (Element e in elements )
			{
				// The format string from the UI strings gets the element name as {0} and the cube
				// name as {1}.
				childName = string.Format(Utility.LookupUIString("EGProjectCubeChildName"), e.Name, cubeManager.Cube.Name );
				switch (e.Type)
				{
					case ElementType.Slice:
						Slice slice = e as Slice;
						element = new EGElementSerializer(childName,"CUBE_CHILD", @"GARRETRA.EG.ProjectElements.CubeSlice");
						element.UserName = System.Web.HttpContext.Current.User.Identity.Name;
						// Slice children also record the slice's type as text, while detail-data
						// children carry only their MDX.
						childSerializer = new EGCubeChildSerializer( cubeSerializer.ID, e.MDX, slice.SliceType.ToString() );
						projectSerializer.AddCubeChild( element, childSerializer );
						break;
					case ElementType.DetailData:
						element = new EGElementSerializer(childName,"CUBE_CHILD", @"GARRETRA.EG.ProjectElements.CubeDetail");
						element.UserName = System.Web.HttpContext.Current.User.Identity.Name;
						childSerializer = new EGCubeChildSerializer( cubeSerializer.ID, e.MDX );
						projectSerializer.AddCubeChild( element, childSerializer );
						break;
					case ElementType.GARRETRAReport:
						GARRETRAReport sr = e as GARRETRAReport;
						sr.BuildGARRETRAReportXML( cubeManager );
						break;
				}					
			}

			try{
				// FileMode.Create overwrites any existing file at the path.
				FileStream fs = new FileStream( path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
				Xceed.FileSystem.StreamFile streamFile = new Xceed.FileSystem.StreamFile(fs);
				Xceed.Zip.ZipArchive zip = new Xceed.Zip.ZipArchive(streamFile);
				Xceed.FileSystem.AbstractFile file = zip.CreateFile("project.xml",true);
				
				// The XML is written in UTF-16 with elements indented by four spaces.
				XmlTextWriter xw = new XmlTextWriter( file.OpenWrite(true), Encoding.Unicode );
				xw.Formatting = Formatting.Indented;
				xw.Indentation = 4;
				xw.WriteStartDocument();
				
				projectSerializer.WriteSerializationString( xw );

				xw.WriteEndDocument();
				xw.Flush();
				xw.Close();

				// The underlying file stream is closed after the XML writer.
				fs.Close(); 
			}catch( Exception e )
			{
				// Any failure is published here and thrown on to the caller, since the project file
				// was not written.
				ExceptionManager.Publish(e);
				throw;
			}
		}
	}
}
