// Stand-in for System.Data.OleDb with the Jet provider, which Mono lacks (its own OleDb throws on
// Open). It holds only the members this library calls and hands them on to Mono.Data.Sqlite, on the
// file that the connection string's Data Source names. The Jet database password has no SQLite
// counterpart: it is read past and not used.
using System;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		internal SqliteConnection Connection;

		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			// The Windows separators of a Jet path are turned into this system's.
			string dataSource = ((string)builder["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
			Connection = new SqliteConnection("Data Source=" + dataSource);
		}

		public void Open()
		{
			try
			{
				Connection.Open();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		public void Close()
		{
			Connection.Close();
		}
	}

	public class OleDbCommand : Component
	{
		private SqliteCommand command;
		private OleDbParameterCollection parameters;

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			command = new SqliteCommand(cmdText, connection.Connection);
			parameters = new OleDbParameterCollection(command.Parameters);
		}

		public OleDbParameterCollection Parameters
		{
			get { return parameters; }
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(command.ExecuteReader());
		}

		public int ExecuteNonQuery()
		{
			return command.ExecuteNonQuery();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				command.Dispose();
			base.Dispose(disposing);
		}
	}

	public class OleDbParameterCollection
	{
		private SqliteParameterCollection parameters;

		internal OleDbParameterCollection(SqliteParameterCollection parameters)
		{
			this.parameters = parameters;
		}

		/// <summary>
		/// OleDb binds each ? by position, and so does SQLite, in the order the values were added;
		/// the name is not used.
		/// </summary>
		public void AddWithValue(string parameterName, object value)
		{
			SqliteParameter parameter = new SqliteParameter();
			parameter.Value = value;
			parameters.Add(parameter);
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool HasRows
		{
			get { return reader.HasRows; }
		}

		public bool Read()
		{
			return reader.Read();
		}

		public string GetString(int ordinal)
		{
			return reader.GetString(ordinal);
		}

		public int GetOrdinal(string name)
		{
			return reader.GetOrdinal(name);
		}

		public void Close()
		{
			reader.Close();
		}
	}

	public class OleDbException : Exception
	{
		public OleDbException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
