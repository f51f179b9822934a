/*
 * Kinds of project element, each numbered separately by SWOVProject.
 */
namespace GARRETRA.OCT.Web.Utilities
{
	#region Enums
	public enum ElementType{
		Slice,
		GARRETRAReport,
		DetailData
	}
	#endregion
}
