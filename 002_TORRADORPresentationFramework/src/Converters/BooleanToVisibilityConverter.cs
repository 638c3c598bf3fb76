/*
 * Turns a bool into Visible or Collapsed, and an optional bool parameter inverts the result.
 * Strings and numbers are coerced through IConvertible.
 */
using System;
using System.Globalization;
using System.Windows;

namespace TORRADOR.PresentationFramework.Converters
{
    public class BooleanToVisibilityConverter : ConverterWithParameterBase<bool, bool, Visibility>
    {
        protected override bool TryConvertValueToSource(object value, CultureInfo culture, out bool source)
        {
            // This is reached only for non-bool values. A string such as "True" parses, an
            // unparsable string throws FormatException, and a nonzero number yields true.
            if (value is IConvertible)
            {
                source =  ((IConvertible)value).ToBoolean(culture);
                return true;
            }
            return base.TryConvertValueToSource(value, culture, out source);
        }

        protected override bool TryConvertParameter(object parameter, CultureInfo culture, out bool paramVal)
        {
            // A null parameter never gets here; the base turns it into false, so there is no
            // inversion.
            if (parameter is IConvertible)
            {
                paramVal = ((IConvertible)parameter).ToBoolean(culture);
                return true;
            }
            return base.TryConvertParameter(parameter, culture, out paramVal);
        }

        protected override Visibility OnConvert(bool source, bool parameter, CultureInfo culture)
        {
            // Example: source true with parameter false gives Visible, and source true with
            // parameter true gives Collapsed.
            return source ^ parameter ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
