/*
 * Maps a bool to one of two settable target values. Null and type checks are inherited from
 * ConverterBase.
 */
using System.Globalization;

namespace TORRADOR.PresentationFramework.Converters
{
    public abstract class BooleanConverterBase<TTarget> : ConverterBase<bool, TTarget>
    {
        public TTarget FalseValue { get; set; }

        public TTarget TrueValue { get; set; }

        protected override TTarget OnConvert(bool source, CultureInfo culture)
        {
            // Example: source true returns TrueValue. A null value becomes default(bool), which is
            // false, so it returns FalseValue.
            return source ? TrueValue : FalseValue;
        }
    }
}
