/*
 * Generic base for WPF value converters that map one type to another. Convert checks the requested
 * target type, coerces the incoming object into TSource, and hands it to the subclass's OnConvert.
 * Coercion passes a TSource through unchanged, turns null into default for value types unless that
 * is disabled, and otherwise asks TryConvertValueToSource, throwing ArgumentException if it
 * declines. ConvertBack is refused unless a subclass overrides IsTwoWay; it then casts the value
 * to TTarget and delegates to OnConvertBack.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TORRADOR.PresentationFramework.Converters
{
    public abstract class ConverterBase<TSource, TTarget> : IValueConverter
    {

        /// <summary>
        /// Receives a value that has already been coerced. For a reference-type TSource it may be
        /// null.
        /// </summary>
        protected abstract TTarget OnConvert(TSource source, CultureInfo culture);

        /// <summary>
        /// ConvertBack throws InvalidOperationException unless this returns true.
        /// </summary>
        protected virtual bool IsTwoWay
        {
            get { return false; }
        }

        /// <summary>
        /// When false, a null value with a value-type TSource throws instead of becoming default,
        /// such as false for bool.
        /// </summary>
        protected virtual bool TreatNullValueAsDefault
        {
            get { return true; }
        }

        protected virtual bool TreatNullParameterAsDefault
        {
            get { return true; }
        }

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding's target type must accept TTarget. With TTarget Brush, a targetType of
            // Brush or object passes, but a type derived from Brush throws.
            if (!targetType.IsAssignableFrom(typeof(TTarget)))
            {
                throw new ArgumentException(string.Format("Wrong target type '{0}' for conversion. Should be '{1}'", targetType,
                    typeof(TTarget)), "targetType");
            }

            TSource sourceVal;
            if (value == null)
            {
                if (typeof(TSource).IsValueType)
                {
                    if (TreatNullValueAsDefault)
                    {
                        sourceVal = default(TSource);
                    }
                    else
                    {
                        throw new ArgumentException("Null value to convert.", "value");
                    }
                }
                else
                {
                    // Null is a valid reference-type source and goes to OnConvert unchanged.
                    sourceVal = (TSource)value;
                }
            }
            else if (!(value is TSource))
            {
                // This is reached only for a non-null value of another type. The default hook
                // declines, so such values throw unless a subclass converts them.
                if (!TryConvertValueToSource(value, culture, out sourceVal))
                {
                    throw new ArgumentException(
                        string.Format("Wrong value '{0}' of type '{1}' to convert.", value, value.GetType()), "value");
                }
            }
            else
            {
                sourceVal = (TSource)value;
            }

            return OnConvert(sourceVal, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!IsTwoWay)
            {
                throw new InvalidOperationException("The converter is one way.");
            }

            // The reverse direction checks the other way round: the target type must accept
            // TSource.
            if (!targetType.IsAssignableFrom(typeof(TSource)))
            {
                throw new ArgumentException(string.Format("Wrong target type '{0}' for conversion. Should be '{1}'", targetType,
                    typeof(TSource)), "targetType");
            }

            if (value == null)
            {
                // Null is rejected only for a value-type TTarget. For a reference TTarget, null
                // reaches OnConvertBack.
                if (typeof(TTarget).IsValueType)
                {
                    throw new ArgumentException("Null value to convert.", "value");                    
                }
            }
            else if (!(value is TTarget))
            {
                throw new ArgumentException(
                    string.Format("Wrong value '{0}' of type '{1}' to convert.", value, value.GetType()), "value");
            }

            return OnConvertBack((TTarget)value, culture);
        }

        #endregion

        /// <summary>
        /// This is the override point for accepting foreign value types. Return true with source
        /// set to accept the value.
        /// </summary>
        protected virtual bool TryConvertValueToSource(object value, CultureInfo culture,  out TSource source)
        {
            source = default(TSource);
            return false;
        }

        /// <summary>
        /// A two-way subclass that does not override this gets default(TSource) back.
        /// </summary>
        protected virtual TSource OnConvertBack(TTarget target, CultureInfo culture)
        {
            return default(TSource);
        }
    }
}
