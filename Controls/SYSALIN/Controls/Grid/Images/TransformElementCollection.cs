#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;

#endregion

namespace SYSALIN.Controls.Grid.Images
{
	/// <summary>
	/// Represents a set of transform element, which is ordered by the z-value
	/// of the elements.
	/// </summary>
	/// <seealso cref="TransformElement"/>
	public class TransformElementCollection : IEnumerable<TransformElement>
	{
		private List<TransformElement> elements;

		/// <summary>
		/// Initializes a new instance of the <see cref="TransformElementCollection"/> class.
		/// </summary>
		public TransformElementCollection()
		{
			elements = new List<TransformElement>();
		}

		/// <summary>
		/// Adds an element to the collection if it does not exist already.
		/// </summary>
		/// <param name="element">Element to be added.</param>
		public void Add(TransformElement element)
		{
			if (elements.Contains(element) == false)
				elements.Add(element);
		}

		/// <summary>
		/// Removes the element from the collection if it exists.
		/// </summary>
		/// <param name="element">Element to be removed.</param>
		public void Remove(TransformElement element)
		{
			if (elements.Contains(element) == true)
				elements.Remove(element);
		}

		/// <summary>
		/// Brings the given element to the top of the element collection.
		/// </summary>
		/// <param name="element">Element to be moved.</param>
		public void ToTop(TransformElement element)
		{
			this.Remove(element);
			this.Add(element);
		}

		/// <summary>
		/// Brings the given element to the bottom of the element collection.
		/// </summary>
		/// <param name="element">Element to be moved.</param>
		public void ToBottom(TransformElement element)
		{
			this.Remove(element);
			this.elements.Insert(0, element);
		}

		/// <summary>
		/// Hits test the point to determine in which element of the collection is seated.
		/// </summary>
		/// <param name="point">Point in the area of the screen.</param>
		/// <returns>Element in the given point.</returns>
		public TransformElement HitTest(Point point)
		{
			TransformElement hitted = null;
			foreach (TransformElement element in this.elements)
			{
				if (element.HitTest(point) == true)
					hitted = element;
			}

			return hitted;
		}

		/// <summary>
		/// Return an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>TransformElementEnumerator</returns>
		public IEnumerator<TransformElement> GetEnumerator()
		{
			return this.elements.GetEnumerator();
		}

		/// <summary>
		/// Return an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>TransformElementEnumerator</returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.elements.GetEnumerator();
		}

		/// <summary>
		/// Gets the <see cref="SYSALIN.Controls.Grid.Images.TransformElement"/> at the specified index.
		/// </summary>
		public TransformElement this[int index]
		{
			get { return elements[index]; }
			set { elements[index] = value; }
		}
		
		/// <summary>
		/// Gets the count of the elements.
		/// </summary>
		public int Count
		{
			get { return this.elements.Count; }
		}
	}
}
