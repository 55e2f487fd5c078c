/*
 * Lets a design-time property grid offer scroll bar renderers by name. It lists exactly three
 * names and marks them as exclusive, so only those can be chosen. ConvertFrom turns each name into
 * a new renderer instance.
 */
using System;
using System.ComponentModel;

namespace SYSALIN.Controls.Grid.ScrollBar
  {
  internal class ScrollBarTypeConverter : ExpandableObjectConverter
    {
    #region ExpandableObjectConverter Members

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
      {
      return (sourceType == typeof(string) || base.CanConvertFrom(context, sourceType));
      }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
      {
      if (value is string)
        {
        // Each conversion creates a fresh renderer; any other string, or a non-string value, is
        // passed to the base converter.
        switch (value.ToString())
          {
          case "Default":
            return new ScrollBarExRenderer();
          case "MetroRenderer":
            return new ScrollBarExRendererMetro();
          case "Office2010Renderer":
            return new ScrollBarExRendererOffice2010();
          default:
            break;
          }
        }
      return base.ConvertFrom(context, culture, value);
      }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
      // These names must match the switch cases in ConvertFrom exactly.
      return new StandardValuesCollection(new string[] { "Default", "MetroRenderer", "Office2010Renderer" });
      }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
      return true;
      }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
      return true;
      }

    #endregion
    }
  }
