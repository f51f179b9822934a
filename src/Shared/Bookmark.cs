namespace GARRETRA.OCT.CubeUtilities
{
	/// <summary>
	/// Who may see a bookmark: only its owner, or everyone.
	/// </summary>
	public enum BookmarkScope
	{
		Private,
		Public
	}

	/// <summary>
	/// A saved view of a cube, owned by the user who saved it.
	/// </summary>
	public class Bookmark
	{
		public BookmarkScope Type;
		public string OwnerUserName;
	}
}
