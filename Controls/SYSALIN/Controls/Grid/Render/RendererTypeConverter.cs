/*
 * Lets a property grid show a renderer property as a closed drop-down of six renderer names and
 * turn the chosen name back into a renderer object. GetStandardValues supplies the names, and
 * GetStandardValuesExclusive stops free-text entry. ConvertFrom builds the renderer that matches
 * the chosen name.
 */
using System;
using System.ComponentModel;

using System.Drawing.Design;

namespace SYSALIN.Controls.Grid.Render
{
    class RendererTypeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are accepted so that a name picked from the drop-down can be passed to
            // ConvertFrom; other source types go to the expandable base converter.
            if (sourceType == typeof(string))
               return true;
            else
               return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
               System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The match is exact and case-sensitive, and every call creates a new renderer
                // instance. A string that matches no case falls through to the base conversion
                // below.
                switch(value.ToString())
                {
                    case "XPTreeListRenderer":
                       return new XPTreeListRenderer();
                    case "VistaTreeListRenderer":
                       return new VistaTreeListRenderer();
                    case "XLTreeListRenderer":
                       return new XLTreeListRenderer();
                    case "Office2007TreeListRenderer":
                       return new Office2007TreeListRenderer();
                    case "Office2010TreeListRenderer":
                       return new Office2010TreeListRenderer();
                    case "MetroTreeListRenderer":
                       return new MetroTreeListRenderer();
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // These names must stay identical to the case labels in ConvertFrom, or a listed entry
            // would not convert into a renderer.
            return new TypeConverter.StandardValuesCollection(new string[] {
                "XPTreeListRenderer",
                "VistaTreeListRenderer",
                 "XLTreeListRenderer",
                 "Office2007TreeListRenderer",
                 "Office2010TreeListRenderer",
                 "MetroTreeListRenderer"});
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
           // True makes the list exclusive, so the grid shows a closed drop-down instead of an
           // editable text box.
           return true;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

    }
}
