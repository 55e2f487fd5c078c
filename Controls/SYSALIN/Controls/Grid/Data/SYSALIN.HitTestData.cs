/*
 * Holds the result of a hit test on the tree list: the kind of element found, the element itself,
 * and its row and column indexes. The setters are internal, so only code in the same assembly
 * fills the object in, and other code can only read it.
 */
using System;

using SYSALIN.Controls.Grid.Data;

namespace SYSALIN.Controls.Grid.Data
{
	public class HitTestData
	{
		#region Private Members
		TreeListElementType elementType;
		TreeListElement element;
		int rowIndex = 0;
		int colIndex = 0;
		#endregion

		#region Constructors
		public HitTestData() 
		{
			
		}
		#endregion

		#region Public Members
		public TreeListElement Element
		{
			get{return element;}
			internal set{element = value;}
		}
		public TreeListElementType ElementType
		{
			get{return elementType;}
			internal set{elementType = value;}
		}
		public int RowIndex
		{
			get{return rowIndex;}
			internal set{rowIndex = value;}
		}
		public int ColIndex
		{
			get{return colIndex;}
			internal set{colIndex = value;}
		}

		/// <summary>
		/// Formats the four properties as labelled values, one per line.
		/// </summary>
		public override string ToString() 
		{
			string s = "";
			string eol = Environment.NewLine;

			string format = "ElementType: {0}" + eol +
				"Element: {1}" + eol + 
				"RowIndex: {2}" + eol + 
				"ColIndex: {3}";

			s = String.Format(format, ElementType.ToString(), Element.ToString(), RowIndex, ColIndex);

			return s;
		}
		#endregion
	}
}
