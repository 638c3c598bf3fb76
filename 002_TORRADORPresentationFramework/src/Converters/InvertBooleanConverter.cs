/*
 * Negates the bound bool. The inherited TrueValue and FalseValue are ignored.
 */
using System.Globalization;

namespace TORRADOR.PresentationFramework.Converters
{
    public class InvertBooleanConverter : BooleanConverterBase<bool>
    {
        protected override bool OnConvert(bool source, CultureInfo culture)
        {
            return !source;
        }


    }
}
