/*
 * Lets a designer property grid offer a closed list of five tree-list editor types and turn a type
 * name string back into the matching Type. The name is looked up only in the assembly that holds
 * this converter. Any other input, or a name that finds no type there, falls through to the base
 * converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace SYSALIN.Controls.Grid.Editor
{
    class EditorTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if(sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if(value is string)
            {
                // The string must be a full type name that includes the namespace, as
                // Assembly.GetType expects; an unknown name gives null here.
                Type itemValue = typeof(EditorTypeConverter).Assembly.GetType(value.ToString());
                if(itemValue != null)
                    return itemValue;
            }

            return base.ConvertFrom(context, culture, value);
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // These five types are the only choices the list offers, because
            // GetStandardValuesExclusive returns true.
            return new StandardValuesCollection(new Type[] { typeof(TreeListTextEditor), typeof(TreeListButtonTextEditor), typeof(TreeListDropDownEditor), typeof(TreeListDateTimeEditor), typeof(TreeListTrackBarEditor) });
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means the property grid shows a drop-down of the standard values and does
            // not accept free text.
            return true;
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
