namespace System.Drawing.Html
{
	/// <summary>
	/// Provides metadata to say that the CssProperty must be
	/// inherited from the parent object (Used by CssBoxProperties - CssBox.cs)
	/// </summary>
	public class CssPropertyInheritedAttribute : Attribute
	{
		public CssPropertyInheritedAttribute()
        {
		}
	}
}
