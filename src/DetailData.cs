/*
 * Both constructors run Init to label the element as detail data with its icon; one stores MDX
 * text first.
 */
using GARRETRA.OCT.CubeData;
using GARRETRA.OCT.Metadata;

namespace GARRETRA.OCT.Web.Utilities
{
	public class DetailData : Element
	{
		public DetailData(string mdx)
		{
			_MDX = mdx;
			Init();
		}

		public DetailData() 
		{
			Init();
		}

		private void Init()
		{
			_name = "Detail Data";
			_type = ElementType.DetailData;
			_icon = "images\\detaildata.gif";
		}
	}
}
