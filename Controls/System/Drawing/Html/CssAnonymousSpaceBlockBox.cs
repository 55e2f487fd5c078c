namespace System.Drawing.Html
{
	/// <summary>
	/// lets assume i misunderstood the css/html standards. in the example provides (and in many others) there will be situations where a block box contains both block and inline boxes at the same level. to get around this we create 'anonymous' block boxes to put the inlines in. to allow us to browse the box heirachy i've decided to make this explicit.
	/// </summary>
	public class CssAnonymousSpaceBlockBox : CssAnonymousBlockBox
	{
		//for creating a space anonymous block. The are containing fontsize influences the size
		public CssAnonymousSpaceBlockBox(CssBox parent):base(parent)
		{
			this.Display = "none";
		}

		public CssAnonymousSpaceBlockBox(CssBox parent, CssBox insertBefore):base(parent, insertBefore)
		{
			this.Display = "none";
		}
	}
}
