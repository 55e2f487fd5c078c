/*
 * Lets a property grid choose a splitter renderer by name. String input is matched against three
 * renderer names, each match producing a new renderer instance, and anything else goes to the base
 * converter. The standard-values overrides offer the same three names as an exclusive drop-down
 * list.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace SYSALIN.Controls.Misc
{
    class SplitterRendererTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The match is exact and case-sensitive, and each conversion creates a fresh
                // renderer object.
                switch (value.ToString())
                {
                    case "Office2003SplitterRenderer":
                        return new Office2003SplitterRenderer();
                    case "Office2007SplitterRenderer":
                        return new Office2007SplitterRenderer();
                    case "MetroSplitterRenderer":
                        return new MetroSplitterRenderer();
                   
                }
            }
            // Unmatched strings and non-string values are handed to the base TypeConverter.
            return base.ConvertFrom(context, culture, value);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // These names must stay in step with the switch cases above; a name listed here but
            // not matched there cannot be converted.
            return new TypeConverter.StandardValuesCollection(new string[] { "Office2003SplitterRenderer", "Office2007SplitterRenderer", "MetroSplitterRenderer" });
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means the property grid offers only the listed names and no free text
            // entry.
            return true;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
