/*
 * Stores per-user settings in a database file at data\repository.mdb below a given folder. These
 * are three XML text lists (highlights, calculated members, filters) keyed by user name plus
 * connection string, one options XML per user, and user access dates. The data methods do nothing,
 * or return an empty string or default options, when the constructor created no connection. Open
 * must succeed before any command runs, and Close releases the connection. Each Save deletes the
 * row when given empty XML; otherwise it reads the row and then inserts or updates it.
 * AnalyzerOptions converts a WebOptions object to and from XML with XmlSerializer.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using GARRETRA.OCT.UI.Shared;
using GARRETRA.OCT.Metadata;
using GARRETRA.OCT.Web.Utilities;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// This is a generic Access repository implementation.  Replace this file with something that is specific to SQL Server or Oracle.  This implementation is 
	/// not thread safe.
	/// </summary>
	public class AccessRepository : IRepository
	{
		/// <summary>
		/// Null when the file is missing or read-only, when the connection could not be built, or
		/// when the parameterless constructor was used. All commands share this one connection.
		/// </summary>
		protected OleDbConnection conn = null;

		/// <summary>
		/// Leaves conn null, so the list getters return empty strings, GetOptions returns factory
		/// defaults and saves do nothing.
		/// </summary>
		public AccessRepository(){}

		public AccessRepository(string filePath)
		{
			string pw = "<repository-password>";
			// filePath names a folder. For example, C:\site gives C:\site\data\repository.mdb.
			string dataPath = filePath + @"\data\repository.mdb";
			// A missing or read-only file leaves conn null, and the repository then behaves as if
			// it were empty.
			if(File.Exists(dataPath) && ((File.GetAttributes(dataPath) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly))
			{
				string connStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password=\"{1}\"",dataPath,pw);
				try
				{
					conn = new OleDbConnection(connStr);
				}
				catch(Exception ex)
				{
					// The error is published, not thrown, so construction still completes with
					// conn left null.
					ExceptionManager.Publish(ex);
				}
			}
		}

		private static void AddParameter(OleDbCommand cmd, string value)
		{
			// OLE DB binds "?" placeholders by position, so parameters must be added in the order
			// they appear in the SQL. A null value becomes an empty string, so a null user name
			// matches rows stored with an empty one.
			cmd.Parameters.AddWithValue("?", value == null ? string.Empty : value);
		}

		public string GetConditionalHighlights(string userName, string connectionString)
		{
			return GetConditionalHighlightsList(userName, connectionString);
		}

		public void SaveConditionalHighlights(string userName, string xml, string connectionString)
		{
			// An empty XML string removes the stored row instead of saving empty text. A null xml
			// throws here before any database work.
			if (xml.Length == 0)
			{
				DeleteConditionalHighlightsList(userName, connectionString);
				return;
			}

			AddConditionalHighlightsList(xml, userName, connectionString);
		}

		private string GetConditionalHighlightsList(string userName, string connectionString)
		{
			string list = string.Empty;

			if (conn != null)
			{
				OleDbCommand cmd = null;
				OleDbDataReader result = null;
				// Only the xml column is read, by name. If several rows match the pair, the first
				// one read wins.
				string sql = "select * from ConditionalHighlights where username = ? and connectionstring = ?";

				try
				{
					cmd = new OleDbCommand(sql,conn);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					result = cmd.ExecuteReader();

					// With no matching row, list stays empty. A read error is published and also
					// gives an empty string, so both cases look the same to callers.
					if (result.Read())
						list = result.GetString(result.GetOrdinal("xml"));
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (result != null)
						result.Close();
					if (cmd != null)
						cmd.Dispose();
				}
			}

			return list;
		}

		public void AddConditionalHighlightsList(string xml, string userName, string connectionString)
		{

			if(conn != null)
			{
				// A row counts as present only when its read returns non-empty text, so a failed
				// read also leads to an insert.
				if (GetConditionalHighlightsList(userName, connectionString) == string.Empty)
				{
					string sql = 
						"insert into ConditionalHighlights " +
						"(username,connectionstring,xml) " +
						"values " +
						"(?,?,?)";

					OleDbCommand cmd = null;
					try
					{
						cmd = new OleDbCommand(sql,conn);
						// Parameters follow the column list order: user name, connection string,
						// then XML.
						AddParameter(cmd, userName);
						AddParameter(cmd, connectionString);
						AddParameter(cmd, xml);
						cmd.ExecuteNonQuery();
					}
					catch (Exception err)
					{
						ExceptionManager.Publish(err);
					}
					finally
					{
						if (cmd != null)
							cmd.Dispose();
					}
				}
				else
				{
					// A row already exists for this user and connection, so its XML is replaced
					// instead of a second row being inserted.
					UpdateConditionalHighlightsList(xml, userName, connectionString);
				}

			}
		}

		private void DeleteConditionalHighlightsList(string userName, string connectionString)
		{
			if(conn != null)
			{
				// Removes every row for the pair. Finding no matching row is not an error.
				string sql = "delete from ConditionalHighlights where username = ? and connectionstring = ?";

				OleDbCommand cmd = null;
				try
				{
					cmd = new OleDbCommand(sql,conn);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					cmd.ExecuteNonQuery();
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (cmd != null)
						cmd.Dispose();
				}
			}
		}

		private void UpdateConditionalHighlightsList(string xml, string userName, string connectionString)
		{
			if (conn != null)
			{
				string sql = 
					"update ConditionalHighlights set xml = ? " + 
					"where username = ? and connectionstring = ?";

				OleDbCommand cmd = null;
				try
				{
					cmd = new OleDbCommand(sql,conn);
					// The XML comes first because its placeholder appears before the two in the
					// where clause.
					AddParameter(cmd, xml);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					cmd.ExecuteNonQuery();
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (cmd != null)
						cmd.Dispose();
				}
			}
		}

		public string GetCalculatedMembers(string userName, string connectionString)
		{
			return GetCalculatedMemberList(userName, connectionString);
		}

		public void SaveCalculatedMembers(string userName, string xml, string connectionString)
		{
			if (xml.Length == 0)
			{
				DeleteCalculatedMemberList(userName, connectionString);
				return;
			}

			AddCalculatedMemberList(xml, userName, connectionString);
		}

		/// <summary>
		/// Same lookup as GetConditionalHighlightsList, run against CalculatedMembers: an empty
		/// string means no row, a null value or a failed read.
		/// </summary>
		private string GetCalculatedMemberList(string userName, string connectionString)
		{
			string list = string.Empty;

			if (conn != null)
			{
				OleDbCommand cmd = null;
				OleDbDataReader result = null;
				string sql = "select * from CalculatedMembers where username = ? and connectionstring = ?";

				try
				{
					cmd = new OleDbCommand(sql,conn);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					result = cmd.ExecuteReader();

					if (result.Read())
						list = result.GetString(result.GetOrdinal("xml"));
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (result != null)
						result.Close();
					if (cmd != null)
						cmd.Dispose();
				}
			}

			return list;
		}

		private void AddCalculatedMemberList(string xml, string userName, string connectionString)
		{

			if(conn != null)
			{
				// An empty read, whether from a missing row or an error, chooses the insert path.
				if (GetCalculatedMemberList(userName, connectionString) == string.Empty)
				{
					string sql = 
						"insert into CalculatedMembers " +
						"(username,connectionstring,xml) " +
						"values " +
						"(?,?,?)";

					OleDbCommand cmd = null;
					try
					{
						cmd = new OleDbCommand(sql,conn);
						AddParameter(cmd, userName);
						AddParameter(cmd, connectionString);
						AddParameter(cmd, xml);
						cmd.ExecuteNonQuery();
					}
					catch (Exception err)
					{
						ExceptionManager.Publish(err);
					}
					finally
					{
						if (cmd != null)
							cmd.Dispose();
					}
				}
				else
				{
					UpdateCalculatedMemberList(xml, userName, connectionString);
				}

			}
		}

		/// <summary>
		/// Deletes all CalculatedMembers rows for the pair and publishes any error instead of
		/// throwing it.
		/// </summary>
		private void DeleteCalculatedMemberList(string userName, string connectionString)
		{
			if(conn != null)
			{
				string sql = "delete from CalculatedMembers where username = ? and connectionstring = ?";

				OleDbCommand cmd = null;
				try
				{
					cmd = new OleDbCommand(sql,conn);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					cmd.ExecuteNonQuery();
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (cmd != null)
						cmd.Dispose();
				}
			}
		}

		/// <summary>
		/// Changes nothing when no row exists for the pair, because it never inserts.
		/// </summary>
		public void UpdateCalculatedMemberList(string xml, string userName, string connectionString)
		{
			if (conn != null)
			{
				string sql = 
					"update CalculatedMembers set xml = ? " + 
					"where username = ? and connectionstring = ?";

				OleDbCommand cmd = null;
				try
				{
					cmd = new OleDbCommand(sql,conn);
					AddParameter(cmd, xml);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					cmd.ExecuteNonQuery();
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (cmd != null)
						cmd.Dispose();
				}
			}
		}

		public string GetFilters(string userName, string connectionString)
		{
			return GetFiltersList(userName, connectionString);
		}

		public void SaveFilters(string userName, string xml, string connectionString)
		{
			if (xml.Length == 0)
			{
				DeleteFiltersList(userName, connectionString);
				return;
			}

			AddFiltersList(xml, userName, connectionString);
		}

		/// <summary>
		/// Same lookup as the other list getters, run against Filters.
		/// </summary>
		private string GetFiltersList(string userName, string connectionString)
		{
			string list = string.Empty;

			if (conn != null)
			{
				OleDbCommand cmd = null;
				OleDbDataReader result = null;
				string sql = "select * from Filters where username = ? and connectionstring = ?";

				try
				{
					cmd = new OleDbCommand(sql,conn);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					result = cmd.ExecuteReader();

					if (result.Read())
						list = result.GetString(result.GetOrdinal("xml"));
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (result != null)
						result.Close();
					if (cmd != null)
						cmd.Dispose();
				}
			}

			return list;
		}

		public void AddFiltersList(string xml, string userName, string connectionString)
		{

			if(conn != null)
			{
				// Same insert-or-update choice as the other lists: an empty read inserts, and
				// anything else updates.
				if (GetFiltersList(userName, connectionString) == string.Empty)
				{
					string sql = 
						"insert into Filters " +
						"(username,connectionstring,xml) " +
						"values " +
						"(?,?,?)";

					OleDbCommand cmd = null;
					try
					{
						cmd = new OleDbCommand(sql,conn);
						AddParameter(cmd, userName);
						AddParameter(cmd, connectionString);
						AddParameter(cmd, xml);
						cmd.ExecuteNonQuery();
					}
					catch (Exception err)
					{
						ExceptionManager.Publish(err);
					}
					finally
					{
						if (cmd != null)
							cmd.Dispose();
					}
				}
				else
				{
					UpdateFiltersList(xml, userName, connectionString);
				}

			}
		}

		private void DeleteFiltersList(string userName, string connectionString)
		{
			if(conn != null)
			{
				// Deletes all Filters rows for the pair. This path is reached when SaveFilters
				// gets empty XML.
				string sql = "delete from Filters where username = ? and connectionstring = ?";

				OleDbCommand cmd = null;
				try
				{
					cmd = new OleDbCommand(sql,conn);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					cmd.ExecuteNonQuery();
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (cmd != null)
						cmd.Dispose();
				}
			}
		}

		private void UpdateFiltersList(string xml, string userName, string connectionString)
		{
			if (conn != null)
			{
				// Parameter order is XML, user name, then connection string, matching the
				// placeholders.
				string sql = 
					"update Filters set xml = ? " + 
					"where username = ? and connectionstring = ?";

				OleDbCommand cmd = null;
				try
				{
					cmd = new OleDbCommand(sql,conn);
					AddParameter(cmd, xml);
					AddParameter(cmd, userName);
					AddParameter(cmd, connectionString);
					cmd.ExecuteNonQuery();
				}
				catch (Exception err)
				{
					ExceptionManager.Publish(err);
				}
				finally
				{
					if (cmd != null)
						cmd.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns factory defaults when there is no connection or no row for the user.
		/// </summary>
		public AnalyzerOptions GetOptions(string userName)
		{
			AnalyzerOptions opts = new AnalyzerOptions();

			if (conn != null)
			{
				string sql = "select * from options where username = ?";
				// Unlike the list methods, nothing here is caught, so a closed connection or
				// unreadable XML reaches the caller.
				OleDbCommand cmd = new OleDbCommand(sql, conn);
				AddParameter(cmd, userName);
				OleDbDataReader result = cmd.ExecuteReader();

				try
				{
					if(result.HasRows)
					{
						result.Read();
						// Column 1 is the second column by position. It is read as the XML because
						// AddOptions inserts the user name first and the XML second.
						StringReader sr = new StringReader(result.GetString(1));
						XmlTextReader xmlReader = new XmlTextReader(sr);
						// A null resolver stops the reader from fetching external entities or a
						// DTD.
						xmlReader.XmlResolver = null;
						// ReadXml closes the reader in its own finally block, so the Close calls
						// after it repeat that step.
						opts.ReadXml(xmlReader);
						xmlReader.Close();
						sr.Close();
					}
				}
				finally
				{
					// An error still propagates, after the reader lets go of the connection.
					result.Close();
				}
			}

			return opts;
		}

		public void AddOptions(string userName, AnalyzerOptions options)
		{
			if (conn != null)
			{
				string sql = "select * from options where username = ?";
				OleDbCommand cmd = new OleDbCommand(sql, conn);
				AddParameter(cmd, userName);

				StringWriter sw = new StringWriter();
				XmlTextWriter xmlWriter = new XmlTextWriter(sw);
				// XML is built before the lookup, so a serialization error leaves the database
				// untouched. WriteXml closes the writer itself.
				options.WriteXml(xmlWriter);
				xmlWriter.Close();
				sw.Close();
				// StringWriter keeps its text after Close, so ToString still returns the full XML.
				string asXml = sw.ToString();
				OleDbDataReader result = cmd.ExecuteReader();
				// HasRows is read before the reader is closed, because the connection must be free
				// of open readers before the next command runs.
				bool hasRows = result.HasRows;
				result.Close();
				if (!hasRows)
				{
					// An insert without a column list depends on the table's column order: user
					// name, then XML.
					sql = "insert into options values (?,?)";
					cmd = new OleDbCommand(sql, conn);
					AddParameter(cmd, userName);
					AddParameter(cmd, asXml);
				}
				else
				{
					sql = "update options set xml = ? where username = ?";
					cmd = new OleDbCommand(sql, conn);
					AddParameter(cmd, asXml);
					AddParameter(cmd, userName);
				}
				// Runs whichever of insert or update was chosen above. Errors are not caught.
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// On a user's first visit, inserts a row with firstaccess set. On later visits, updates
		/// only lastaccess.
		/// </summary>
		public void AddUser(string userName)
		{
			if (conn != null)
			{
				string sql = "select * from users where username = ?";
				OleDbCommand cmd = new OleDbCommand(sql, conn);
				AddParameter(cmd, userName);
				OleDbDataReader result = cmd.ExecuteReader();
				bool hasRows = result.HasRows;
				result.Close();
				if (!hasRows)
				{
					sql = "insert into users (username,firstaccess) values (?,?)";
					cmd = new OleDbCommand(sql, conn);
					AddParameter(cmd, userName);
					// ToShortDateString follows the current culture, so the stored text format
					// depends on the server's culture settings.
					AddParameter(cmd, DateTime.Now.ToShortDateString());
					cmd.ExecuteNonQuery();
				}
				else
				{
					sql = "update users set lastaccess = ? where username = ?";
					cmd = new OleDbCommand(sql, conn);
					AddParameter(cmd, DateTime.Now.ToShortDateString());
					AddParameter(cmd, userName);
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Failures are published, not thrown, which leaves the connection closed, so the next
		/// command throws.
		/// </summary>
		public void Open()
		{
			if(conn != null){
				try
				{
					conn.Open();
				}
				catch(OleDbException ex)
				{
					ExceptionManager.Publish(ex);
				}
				catch(Exception err)
				{
					ExceptionManager.Publish(err);
				}
			}
		}

		public void Close()
		{
			if(conn != null)
				conn.Close();
		}
	}


	/// <summary>
	/// This is a generic Analyzer repository implementation.  Replace this file with something that is specific to SQL Server or Oracle.  This implementation is 
	/// not thread safe.
	/// </summary>
	public class AnalyzerRepository : AccessRepository
	{
		/// <summary>
		/// Adds nothing to AccessRepository, and both constructors behave exactly as the base ones
		/// do.
		/// </summary>
		public AnalyzerRepository(){}

		public AnalyzerRepository(string filePath) : base(filePath)
		{
		}
	}

	/// <summary>
	/// All state lives in one WebOptions object, and only that object is written to and read from
	/// XML.
	/// </summary>
	public class AnalyzerOptions
	{
		WebOptions opts = new WebOptions();

		public AnalyzerOptions(){}

		public void WriteXml(XmlTextWriter writer)
		{
			try
			{
				// XmlSerializer writes the public fields of WebOptions. The writer is closed here
				// and again in finally, so the caller cannot write to it afterwards.
				XmlSerializer ser = new XmlSerializer(opts.GetType());
				ser.Serialize(writer, opts);
				writer.Flush();
				writer.Close();
			}
			catch(Exception err)
			{
				throw err;
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}
		}

		public void ReadXml(XmlTextReader reader)
		{
			try
			{
				XmlSerializer ser = new XmlSerializer(opts.GetType());
				// The whole WebOptions is replaced. Fields missing from the XML keep the values
				// its constructor sets; for example, XML without graphWidth leaves it at 600.
				opts = (WebOptions)ser.Deserialize(reader);
			}
			catch(Exception err)
			{
				throw err;
			}
			finally 
			{
				if (reader != null)
					reader.Close();
			}
		}

		public void Reset()
		{
			// Restores the wrapped WebOptions to the same defaults its constructor applies.
			opts.ResetFactorySettings();
		}

		public bool QueryNonEmptyColumns
		{
			get { return opts.queryNonEmptyColumns; }
			set	{ opts.queryNonEmptyColumns = value; }
		}

		public bool QueryNonEmptyRows
		{
			get { return opts.queryNonEmptyRows; }
			set	{ opts.queryNonEmptyRows = value; }
		}
	

		public bool TableShowRawValues
		{
			get { return opts.tableShowRawValues; }
			set	{ opts.tableShowRawValues = value; }
		}

		public bool TableShowKeys
		{
			get { return opts.tableShowKeys; }
			set { opts.tableShowKeys = value; }
		}
	
		/// <summary>
		/// Caps the value at the configured maximum. For example, with a maximum of 50, setting 80
		/// stores 50 and setting 30 stores 30. There is no lower bound, so zero or negative values
		/// pass through. A missing viewerSettings section makes vsettings null, and the setter
		/// throws.
		/// </summary>
		private void SetMaxColumnsOrRowsToDisplay(out int dest, int src)
		{
			ViewerSettings vsettings = System.Configuration.ConfigurationSettings.GetConfig ("viewerSettings") as ViewerSettings;
			int maxCellsToRetrieve = vsettings.Data.NumRowsVisibleMax;
			if (src <= maxCellsToRetrieve)
			{
				dest = src;
			}
			else
			{
				dest = maxCellsToRetrieve;
			}
		}

		public int MaxColumnsToDisplay
		{
			get { return opts.maxColumnsToDisplay; }
			// Columns and rows are capped by the same configured maximum, and the cap is read
			// again on each set.
			set { SetMaxColumnsOrRowsToDisplay(out opts.maxColumnsToDisplay, value); }
		}

		public int MaxRowsToDisplay
		{
			get { return opts.maxRowsToDisplay; }
			set { SetMaxColumnsOrRowsToDisplay(out opts.maxRowsToDisplay, value); }
		}

		public TotalsTypeEnum TableDefaultTotalsType
		{
			get { return opts.tableDefaultTotalsType; }
			set { opts.tableDefaultTotalsType = value; }
		}

		public CubeGraphType GraphType
		{
			get { return opts.graphType; }
			set { opts.graphType = value; }
		}

		public CubeGraphGroupType GraphGrouping
		{
			get { return opts.graphGrouping; }
			set { opts.graphGrouping = value; }
		}

		public GroupPlacementType GroupPlacement
		{
			get { return opts.groupPlacement; }
			set { opts.groupPlacement = value; }
		}

		public int GraphWidth
		{
			get { return opts.graphWidth; }
			set { opts.graphWidth = value; }
		}

		public int GraphHeight
		{
			get { return opts.graphHeight; }
			set { opts.graphHeight = value; }
		}

		public string GraphStyle
		{
			get { return opts.graphStyle; }
			set { opts.graphStyle = value; }
		}

		public int MapType
		{
			get { return opts.mapType; }
			set { opts.mapType = value; }
		}

		// GARRETRA.OCT.CubeData.CubeDataQueryOptions.maximumRowsDrillThru is the 'maxNumOfDetailRows' parameter
		// that is passed to the function OlapConnection.QueryDetail() to determine the size of the Result object returned by QueryDetail().
		public uint DataMaximumRowsDrillThru
		{
			get { return opts.dataMaximumRowsDrillThru; }
			set { opts.dataMaximumRowsDrillThru = value; }
		}
		// GARRETRA.OCT.CubeData.CubeDataQueryOptions.sliceType is the 'sliceType' parameter
		// that is passed to the function OlapConnection.QueryDetail() to determine what dimensions and hierarchies are in the Slicer section of the Result object returned by QueryDetail().
		// Slicer tells the server which dimensions to not return. It returns all others.
		public GARRETRA.OCT.CubeData.SliceType DataSliceType
		{
			get { return opts.dataSliceType; }
			set { opts.dataSliceType = value; }
		}
	}
	

	/// <summary>
	/// Public fields hold all option values, so XmlSerializer writes and reads each of them
	/// directly.
	/// </summary>
	[Serializable]
	public class WebOptions
	{
		#region FACTORY DEFAULTS FOR OLAP QUERY
		public uint dataMaximumRowsDrillThru;

		// Slicer tells the server which dimensions to not return. It returns all others.
		public GARRETRA.OCT.CubeData.SliceType dataSliceType;

		public bool queryNonEmptyColumns;
		public bool queryNonEmptyRows;
		#endregion

		#region FACTORY DEFAULTS FOR HTML VIEWER OPTIONS
		public bool tableShowRawValues;
		public bool tableShowKeys;
		public int maxColumnsToDisplay;	// controls the result Display 'chunking' of html display pages
		public int maxRowsToDisplay;

		public TotalsTypeEnum tableDefaultTotalsType;
		#endregion

		#region FACTORY DEFAULTS FOR GRAPHING OPTIONS
		public bool graphLabels;
		public bool graphLegend;
		public CubeGraphType graphType;
		public CubeGraphGroupType graphGrouping;
		public GroupPlacementType groupPlacement;
		public int graphWidth;
		public int graphHeight;
		public string graphStyle;
		#endregion

		#region FACTORY DEFAULTS FOR MAPPING OPTIONS
		/// <summary>
		/// XmlSerializer ignores NonSerialized, so mapType is still written to the options XML. The
		/// attribute only affects binary serialization.
		/// </summary>
		[NonSerialized]
		public int mapType;
		#endregion

		#region CTOR
		public WebOptions()
		{
			// Setting defaults here means a new object, and a deserialized one before its fields
			// are filled, both start from factory values.
			ResetFactorySettings();
		}
		#endregion 

		public void ResetFactorySettings()
		{
			dataMaximumRowsDrillThru = 2000;
			dataSliceType = CubeData.SliceType.ReturnDisplayedCrossaxes;
			queryNonEmptyColumns = false;
			queryNonEmptyRows = false;
			
			tableShowRawValues = false;
			tableShowKeys = false;
			// These defaults are set directly and skip the configured cap that the AnalyzerOptions
			// setters apply.
			maxColumnsToDisplay = 10;	// controls the result Display 'chunking' of html display pages
			maxRowsToDisplay = 25;
			tableDefaultTotalsType = TotalsTypeEnum.SUM;

			graphLabels = true;
			graphLegend = false;
			graphType = CubeGraphType.ThreeDee;
			graphGrouping = CubeGraphGroupType.Cross;
			groupPlacement = GroupPlacementType.Side;
			graphWidth = 600;
			graphHeight = 400;
			graphStyle = "EG_WEB_OLAP";

			mapType = 0;
		}
	}
}
