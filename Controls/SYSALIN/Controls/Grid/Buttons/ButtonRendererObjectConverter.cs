/*
 * Lets the designer and other TypeConverter users report that a button renderer object can be
 * converted to OfficeButtonRenderer. For every other target type it keeps the expandable
 * property-grid view and the base conversions.
 */
namespace SYSALIN.Controls.Grid.Buttons
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing.Design;
    using System.Windows.Forms;


	/// <summary>
	/// Summary description for ButtonRendererObjectConverter.
	/// </summary>
    public class ButtonRendererObjectConverter : ExpandableObjectConverter
	{
        #region Methods

        /// <summary>
        /// @see TypeConverter
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			// Only the exact OfficeButtonRenderer type matches here; subclasses fall through to
			// the base check.
			if (destinationType == typeof(OfficeButtonRenderer)) 
			{
				return true;
			}
			
			return base.CanConvertTo(context, destinationType);
		}		
        
        #endregion
    }
}
