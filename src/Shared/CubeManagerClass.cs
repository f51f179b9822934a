namespace GARRETRA.OCT.UI.Shared
{
	/// <summary>
	/// The caller's open cube and its current query. Opening a cube on an OLAP server is the
	/// host's work: the caller sets these.
	/// </summary>
	public class CubeManagerClass
	{
		public Cube Cube;
		public string CurrentMdx;
	}

	public class Cube
	{
		public string Name;
		public string OpenName;
	}
}
