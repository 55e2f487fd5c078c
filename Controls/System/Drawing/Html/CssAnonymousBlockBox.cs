using System;

namespace System.Drawing.Html
{
	/// <summary>
	/// lets assume i misunderstood the css/html standards. in the example provides (and in many others) there will be situations where a block box contains both block and inline boxes at the same level. to get around this we create 'anonymous' block boxes to put the inlines in. to allow us to browse the box heirachy i've decided to make this explicit.
	/// </summary>
	public class CssAnonymousBlockBox : CssBox
	{
		//as there is no css style for the anonymous block, the display is set here
		public CssAnonymousBlockBox(CssBox parent) : base(parent)
		{
			this.Display = "block";
		}
		
		public CssAnonymousBlockBox(CssBox parent, CssBox insertBefore) : this(parent)
		{
			int index = parent.Boxes.IndexOf(insertBefore);
			if(index < 0)
				throw new Exception("insertBefore box doesn't exist on parent");
			parent.Boxes.Remove(this);
			parent.Boxes.Insert(index, this);
		}
	}
}
