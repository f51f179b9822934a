// Stand-in for Infragistics.WebUI.UltraWebToolbar's TBFocusable, a vendor's toolbar control that
// no registry serves: it only holds the access key that Utility.SetAccessKey gives it.
namespace Infragistics.WebUI.UltraWebToolbar
{
	public class TBFocusable
	{
		public string AccessKey;
	}
}
