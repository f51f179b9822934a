/*
 * Both constructors run Init to label the element as a slice with its icon; one stores MDX text
 * first.
 */
using GARRETRA.OCT.CubeData;
using GARRETRA.OCT.Metadata;

namespace GARRETRA.OCT.Web.Utilities
{
	public class Slice : Element
	{
		/// <summary>
		/// Neither constructor sets this, so it keeps its default value until SliceType is
		/// assigned.
		/// </summary>
		protected SliceType _sliceType;

		#region Public properties

		public SliceType SliceType
		{
			get
			{
				return _sliceType;
			}
			set
			{
				_sliceType = value;
			}
		}

		#endregion

		public Slice(string mdx)
		{
			_MDX = mdx;
			Init();
		}

		public Slice() 
		{
			Init();
		}

		private void Init()
		{
			_name = "Slice";
			_type = ElementType.Slice;
			_icon = "images\\slice.gif";
		}
	}
}
