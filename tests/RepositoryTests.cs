/*
 * Tests the repository on a fresh SQLite file per test: the constructor makes a temp folder
 * holding data/repository.mdb and fills it from repository.sql, and Dispose deletes the folder.
 * Query runs raw SQL on that file to check what the repository wrote. Covered are options per
 * user, visit dates, lists per user and connection, defaults when the file cannot be written, and
 * option defaults and caps.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace GARRETRA.OCT.Web.Utilities.Tests
{
	public class RepositoryTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so the GUID gives each test its own folder.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "woa-" + Guid.NewGuid().ToString("N"));
		private readonly string _database;

		public RepositoryTests()
		{
			WebHost.UseAppConfig();
			Directory.CreateDirectory(Path.Combine(_folder, "data"));
			_database = Path.Combine(_folder, "data", "repository.mdb");
			// SQLite creates the file on first open, so running the schema script here builds the
			// database.
			Query(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "repository.sql")));
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Opens a fresh connection per call and returns the first column of the first row; SQLite
		/// counts come back as long, hence 1L.
		/// </summary>
		private object Query(string sql)
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + _database))
			{
				conn.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, conn))
					return cmd.ExecuteScalar();
			}
		}

		private AnalyzerRepository OpenRepository()
		{
			// The web application hands its folder over as Windows paths name it.
			AnalyzerRepository repository = new AnalyzerRepository(_folder.Replace('/', '\\'));
			// OleDbConnection turns the backslashes back into this system's separators.
			repository.Open();
			return repository;
		}

		[Fact]
		public void UserOptionsAreKept()
		{
			AnalyzerRepository repository = OpenRepository();
			repository.AddUser("alice");
			AnalyzerOptions options = repository.GetOptions("alice");
			options.GraphWidth = 800;
			options.TableShowKeys = true;
			repository.AddOptions("alice", options);
			options.GraphStyle = "Plain";
			// The second save updates alice's one row, as the count of 1 shows; GraphHeight, never
			// set, keeps 400.
			repository.AddOptions("alice", options);

			AnalyzerOptions back = repository.GetOptions("alice");
			repository.Close();

			Assert.Equal(800, back.GraphWidth);
			Assert.True(back.TableShowKeys);
			Assert.Equal("Plain", back.GraphStyle);
			Assert.Equal(400, back.GraphHeight);
			Assert.Equal(1L, Query("select count(*) from options"));
			// A user with no row gets default options.
			Assert.Equal(400, OpenRepository().GetOptions("bob").GraphHeight);
		}

		[Fact]
		public void FirstVisitIsKeptAndLaterOnesUpdateTheLastAccess()
		{
			AnalyzerRepository repository = OpenRepository();
			repository.AddUser("alice");
			// The first visit sets firstaccess; lastaccess stays NULL until the next one.
			Assert.Equal(DBNull.Value, Query("select lastaccess from users where username = 'alice'"));

			repository.AddUser("alice");
			repository.Close();

			// Both dates are stored as today's short date string.
			Assert.Equal(DateTime.Now.ToShortDateString(), Query("select firstaccess from users where username = 'alice'"));
			Assert.Equal(DateTime.Now.ToShortDateString(), Query("select lastaccess from users where username = 'alice'"));
			Assert.Equal(1L, Query("select count(*) from users"));
		}

		public static readonly object[][] Lists =
		{
			new object[] { "ConditionalHighlights" },
			new object[] { "CalculatedMembers" },
			new object[] { "Filters" },
		};

		[Theory]
		[MemberData(nameof(Lists))]
		public void ListsAreSavedPerUserAndConnection(string table)
		{
			AnalyzerRepository repository = OpenRepository();
			Action<string, string, string> save;
			Func<string, string, string> get;
			switch (table)
			{
				case "ConditionalHighlights": save = repository.SaveConditionalHighlights; get = repository.GetConditionalHighlights; break;
				case "CalculatedMembers": save = repository.SaveCalculatedMembers; get = repository.GetCalculatedMembers; break;
				default: save = repository.SaveFilters; get = repository.GetFilters; break;
			}

			// Alice's second Sales save replaces the first, Stock gets its own row, and a null
			// user is stored under the empty name, hence three rows.
			save("alice", "<list n='1'/>", "Sales");
			save("alice", "<list n='2'/>", "Sales");
			save("alice", "<list n='3'/>", "Stock");
			save(null, "<list n='4'/>", "Sales");

			Assert.Equal("<list n='2'/>", get("alice", "Sales"));
			Assert.Equal("<list n='3'/>", get("alice", "Stock"));
			Assert.Equal("<list n='4'/>", get("", "Sales"));
			Assert.Equal(3L, Query("select count(*) from " + table));

			// Saving an empty list deletes the row, and get gives an empty string for a missing
			// one.
			save("alice", "", "Sales");
			Assert.Equal("", get("alice", "Sales"));
			Assert.Equal(2L, Query("select count(*) from " + table));
			repository.Close();
		}

		[Fact]
		public void WithoutAWritableDatabaseEveryCallGivesDefaults()
		{
			// With the file read-only, under either folder as root, saves are lost without an
			// exception and gets give defaults: width 600 and an empty list.
			File.SetAttributes(_database, FileAttributes.ReadOnly);
			foreach (string folder in new string[] { _folder, Path.Combine(_folder, "data") })
			{
				AnalyzerRepository repository = new AnalyzerRepository(folder);
				repository.Open();
				repository.AddUser("alice");
				AnalyzerOptions options = new AnalyzerOptions();
				options.GraphWidth = 800;
				repository.AddOptions("alice", options);
				repository.SaveFilters("alice", "<list/>", "Sales");

				Assert.Equal(600, repository.GetOptions("alice").GraphWidth);
				Assert.Equal("", repository.GetFilters("alice", "Sales"));
				repository.Close();
			}
			// The attributes are restored so Dispose can delete the folder; no user row was
			// written.
			File.SetAttributes(_database, FileAttributes.Normal);
			Assert.Equal(0L, Query("select count(*) from users"));
		}

		[Fact]
		public void OptionsStartAtTheFactoryDefaultsAndAreCapped()
		{
			AnalyzerOptions options = new AnalyzerOptions();
			Assert.Equal(25, options.MaxRowsToDisplay);
			Assert.Equal(10, options.MaxColumnsToDisplay);
			Assert.Equal(2000u, options.DataMaximumRowsDrillThru);
			Assert.Equal("EG_WEB_OLAP", options.GraphStyle);

			// The tests' configuration lets 1000 rows be visible.
			options.MaxRowsToDisplay = 5000;
			// The row count is capped at the configured 1000, while 40 columns is kept as set.
			options.MaxColumnsToDisplay = 40;
			Assert.Equal(1000, options.MaxRowsToDisplay);
			Assert.Equal(40, options.MaxColumnsToDisplay);

			options.GraphWidth = 320;
			options.QueryNonEmptyRows = true;
			CubeGraphState graph = new CubeGraphState();
			// Initialize takes width, height and style from the options; 400 and EG_WEB_OLAP are
			// the defaults.
			graph.Initialize(options);
			Assert.Equal(320, graph.Width);
			Assert.Equal(400, graph.Height);
			Assert.Equal("EG_WEB_OLAP", graph.Style);

			// Reset restores the values a new instance starts with.
			options.Reset();
			Assert.Equal(600, options.GraphWidth);
			Assert.False(options.QueryNonEmptyRows);
			Assert.Equal(25, options.MaxRowsToDisplay);
		}
	}
}
