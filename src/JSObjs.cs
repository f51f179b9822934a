/*
 * Wraps bool and int values, and named object members, so that each can write itself into
 * JavaScript source through AppendJavaScript on a StringBuilder. A JSCustomObjVar writes its name
 * and a colon, then has its held value append itself, forming one name:value pair of an object
 * literal.
 */
using System;
using System.Text;

namespace GARRETRA.OCT.Web.Utilities
{
	public class JSBool : JSObj
	{
		protected bool _Val;

		public bool Val
		{
			get{ return _Val; }
		}

		public JSBool(bool val)
		{
			_Val = val;
		}

		public override void AppendJavaScript(StringBuilder sb)
		{
			// bool.ToString gives "True" or "False", and lowercasing turns these into the
			// JavaScript literals true and false.
			sb.Append(_Val.ToString().ToLower());
		}
	}

	public class JSCustomObjVar
	{
		protected string _Name;
		protected JSObj _Val;

		public string Name
		{
			get{ return _Name; }
		}

		public JSObj Val
		{
			get{ return _Val; }
		}

		public JSCustomObjVar(string name, JSObj val)
		{
			_Name = name;
			_Val = val;
		}

		public virtual void AppendJavaScript(StringBuilder sb)
		{
			sb.AppendFormat("{0}:", _Name);
			_Val.AppendJavaScript(sb);
		}
	}

	public class JSInt : JSObj
	{
		protected int _Val;

		public int Val
		{
			get{ return _Val; }
		}

		public JSInt(int val)
		{
			_Val = val;
		}

		public override void AppendJavaScript(StringBuilder sb)
		{
			sb.Append(_Val.ToString());
		}
	}
}
