using System;
using System.Collections;
using System.Xml;

namespace GARRETRA.OCT.UI.Shared
{
	/// <summary>
	/// One element of an EG project: its name, type, class name, user and a new ID.
	/// </summary>
	public class EGElementSerializer
	{
		private string _name;
		private string _type;
		private string _className;
		private string _id = Guid.NewGuid().ToString();
		public string UserName;

		public EGElementSerializer(string name, string type, string className)
		{
			_name = name;
			_type = type;
			_className = className;
		}

		public string ID
		{
			get { return _id; }
		}

		internal void WriteStartElement(XmlWriter writer)
		{
			writer.WriteStartElement("Element");
			writer.WriteAttributeString("Name", _name);
			writer.WriteAttributeString("Type", _type);
			writer.WriteAttributeString("ClassName", _className);
			writer.WriteAttributeString("UserName", UserName);
			writer.WriteAttributeString("ID", _id);
		}
	}

	/// <summary>
	/// The cube of an EG project: its open name and query.
	/// </summary>
	public class EGCubeSerializer
	{
		private string _openName;
		private string _mdx;

		/// <summary>
		/// The only caller passes the user name and password empty; the project holds no
		/// credentials.
		/// </summary>
		public EGCubeSerializer(string openName, string mdx, string userName, string password)
		{
			_openName = openName;
			_mdx = mdx;
		}

		internal void Write(XmlWriter writer)
		{
			writer.WriteStartElement("Cube");
			writer.WriteAttributeString("OpenName", _openName);
			writer.WriteElementString("Query", _mdx);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// A slice or detail data of the project's cube: its parent's ID, its query and, for a slice,
	/// the slice type.
	/// </summary>
	public class EGCubeChildSerializer
	{
		private string _parentID;
		private string _mdx;
		private string _sliceType;

		public EGCubeChildSerializer(string parentID, string mdx) : this(parentID, mdx, null)
		{
		}

		public EGCubeChildSerializer(string parentID, string mdx, string sliceType)
		{
			_parentID = parentID;
			_mdx = mdx;
			_sliceType = sliceType;
		}

		internal void Write(XmlWriter writer)
		{
			writer.WriteStartElement("CubeChild");
			writer.WriteAttributeString("ParentID", _parentID);
			if (_sliceType != null)
				writer.WriteAttributeString("SliceType", _sliceType);
			writer.WriteElementString("Query", _mdx);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// An EG project: its cube, then the cube's children in the order they were added.
	/// </summary>
	public class OCTProjectSerializer
	{
		private string _name;
		private string _userName;
		private EGElementSerializer _cubeElement;
		private EGCubeSerializer _cube;
		private ArrayList _childElements = new ArrayList();
		private ArrayList _children = new ArrayList();

		public OCTProjectSerializer(string name, string userName)
		{
			_name = name;
			_userName = userName;
		}

		public void AddCube(EGElementSerializer element, EGCubeSerializer cube)
		{
			_cubeElement = element;
			_cube = cube;
		}

		public void AddCubeChild(EGElementSerializer element, EGCubeChildSerializer child)
		{
			_childElements.Add(element);
			_children.Add(child);
		}

		/// <summary>
		/// Writes the project as plain XML.
		/// </summary>
		public void WriteSerializationString(XmlTextWriter writer)
		{
			writer.WriteStartElement("Project");
			writer.WriteAttributeString("Name", _name);
			writer.WriteAttributeString("UserName", _userName);

			_cubeElement.WriteStartElement(writer);
			_cube.Write(writer);
			writer.WriteEndElement();

			for (int i = 0; i < _children.Count; i++)
			{
				((EGElementSerializer)_childElements[i]).WriteStartElement(writer);
				((EGCubeChildSerializer)_children[i]).Write(writer);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}
}
