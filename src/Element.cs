using System;

namespace GARRETRA.OCT.Web.Utilities
{
	/// <summary>
	/// Element define the common interface of objects which are belong towards.
	/// </summary>
	public class Element
	{
		/// <summary>
		/// Defaults to Slice. Subclasses set type, name and icon in their constructors, since Type
		/// and Icon have no setter.
		/// </summary>
		protected ElementType _type = ElementType.Slice;
		protected string _name;
		protected string _icon;
		protected string _MDX;

		public Element()
		{
		}

		public ElementType Type{ 
			get{ return _type; }
		}

		public string Name{ 
			get{ return _name;} 
			set{ _name = value; }
		}

		/// <summary>
		/// our slice mdx.
		/// </summary>
		public string MDX{ 
			get{ return _MDX; }
			set{ _MDX = value; }
		}

		public string Icon{ 
			get{ return _icon; }
		}
	}
}
