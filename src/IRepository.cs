namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// Contract for per-user storage of AnalyzerOptions, keyed by user name.
	/// </summary>
	public interface IRepository
	{
		void Open();
		void Close();
		void AddUser( string userName );
		void AddOptions( string userName, AnalyzerOptions options );
		AnalyzerOptions GetOptions( string userName );
	}
}
