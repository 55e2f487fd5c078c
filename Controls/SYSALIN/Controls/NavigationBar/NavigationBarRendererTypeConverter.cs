/*
 * Turns a renderer name picked in the designer into a new renderer instance. The same two names
 * are offered as the only choices in the property grid's list.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace SYSALIN.Controls.NavigationBar
{
    /// <summary>
    /// Lets the designer choose the renderer of ExNavigationBar and ExPanel by name.
    /// </summary>
    class NavigationBarRendererTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Each conversion creates a new renderer. A string that matches neither name falls
            // through to the base converter.
            if (value is string)
            {
                switch (value.ToString())
                {
                    case "Office2003NavigationBarRenderer":
                        return new Office2003NavigationBarRenderer();
                    case "Office2007NavigationBarRenderer":
                        return new Office2007NavigationBarRenderer();
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new string[] { "Office2003NavigationBarRenderer", "Office2007NavigationBarRenderer" });
        }

        /// <summary>
        /// Setting this to true limits the property grid to the listed names, with no free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
