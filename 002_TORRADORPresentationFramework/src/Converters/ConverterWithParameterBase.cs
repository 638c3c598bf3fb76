/*
 * Generic base for WPF value converters that also take a typed parameter. Convert checks the
 * requested target type, then coerces the value and the parameter in turn before calling OnConvert
 * with both. Each is coerced the same way: an instance of the expected type passes, null becomes
 * default for value types unless the matching Treat flag is false, and anything else goes to a
 * TryConvert hook, with ArgumentException if the hook declines. ConvertBack is refused unless
 * IsTwoWay is overridden, and it applies stricter checks without the hooks.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TORRADOR.PresentationFramework.Converters
{
    public abstract class ConverterWithParameterBase<TSource, TParameter, TTarget> : IValueConverter
    {

        /// <summary>
        /// Both arguments are already coerced. Either may be null when its type is a reference
        /// type.
        /// </summary>
        protected abstract TTarget OnConvert(TSource source, TParameter parameter, CultureInfo culture);

        /// <summary>
        /// ConvertBack throws InvalidOperationException unless this returns true.
        /// </summary>
        protected virtual bool IsTwoWay
        {
            get { return false; }
        }

        /// <summary>
        /// When false, a null value with a value-type TSource throws instead of becoming default.
        /// </summary>
        protected virtual bool TreatNullValueAsDefault
        {
            get { return true; }
        }

        /// <summary>
        /// When false, omitting the parameter with a value-type TParameter throws. When true, bool
        /// gets false.
        /// </summary>
        protected virtual bool TreatNullParameterAsDefault
        {
            get { return true; }
        }

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The target type must accept TTarget. For example, object passes for any TTarget.
            if (!targetType.IsAssignableFrom(typeof(TTarget)))
            {
                throw new ArgumentException(string.Format("Wrong target type '{0}' for conversion. Should be '{1}'", targetType,
                     typeof(TTarget)), "targetType");
            }

            TSource sourceVal;
            if (value == null)
            {
                if (typeof (TSource).IsValueType)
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
                    // This branch is only for a reference-type TSource, where null is passed
                    // through.
                    sourceVal = (TSource)value;
                }
            }
            else if (!( value is TSource))
            {
                // Only a non-null value of another type reaches the hook. With the default hook it
                // throws.
                if (!TryConvertValueToSource(value, culture, out sourceVal))
                {
                    throw new ArgumentException(
                        string.Format("Wrong value '{0}' of type '{1}' to convert.", value, value.GetType()), "value");
                }
            }
            else
            {
                sourceVal = (TSource) value;
            }

            TParameter parameterVal;
            // The value is fully resolved before the parameter, so a bad value is reported first.
            if (parameter == null)
            {
                if (typeof (TParameter).IsValueType)
                {
                    if (TreatNullParameterAsDefault)
                    {
                        parameterVal = default(TParameter);
                    }
                    else
                    {
                        throw new ArgumentException("Null parameter to convert.", "parameter");
                    }
                }
                else
                {
                    // For a reference-type TParameter, a missing parameter reaches OnConvert as
                    // null.
                    parameterVal = (TParameter)parameter;
                }
            }
            else if (!( parameter is TParameter))
            {
                // Bindings usually supply parameters from markup as strings. This hook is where a
                // subclass parses them, and the default declines.
                if (!TryConvertParameter(parameter, culture, out parameterVal))
                {
                    throw new ArgumentException(
                        string.Format("Wrong parameter '{0}' of type '{1}' to convert.", parameter, parameter.GetType()),
                        "parameter");
                }
            }
            else
            {
                parameterVal = (TParameter) parameter;
            }

            return OnConvert(sourceVal, parameterVal, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The one-way check comes before every argument check.
            if (!IsTwoWay)
            {
                throw new InvalidOperationException("The converter is one way.");
            }

            // The reverse direction requires the target type to accept TSource.
            if (!targetType.IsAssignableFrom(typeof (TSource)))
            {
                throw new ArgumentException(string.Format("Wrong target type '{0}' for conversion. Should be '{1}'", targetType,
                    typeof (TSource)), "targetType");
            }

            // Null is rejected only for a value-type TTarget.
            if (value == null)
            {
                if (typeof (TTarget).IsValueType)
                {
                    throw new ArgumentException("Null value to convert.", "value");
                }
            }
            else if (!( value is TTarget))
            {
                throw new ArgumentException(
                    string.Format("Wrong value '{0}' of type '{1}' to convert.", value, value.GetType()), "value");
            }

            // Unlike Convert, a null value-type parameter always throws here, whatever
            // TreatNullParameterAsDefault returns.
            if (parameter == null)
            {
                if (typeof (TParameter).IsValueType)
                {
                    throw new ArgumentException("Null parameter to convert.", "parameter");
                }
            }
            else if (!( parameter is TParameter))
            {
                // Neither TryConvert hook is consulted in ConvertBack, so a parameter given as a
                // string throws when TParameter is bool.
                throw new ArgumentException(
                    string.Format("Wrong parameter '{0}' of type '{1}' to convert.", parameter, parameter.GetType()),
                    "parameter");
            }

            return OnConvertBack((TTarget) value, (TParameter) parameter, culture);
        }

        #endregion

        /// <summary>
        /// Override this and return true to accept values that are not TSource.
        /// </summary>
        protected virtual bool TryConvertValueToSource(object value, CultureInfo culture, out TSource source)
        {
            source = default(TSource);
            return false;
        }

        /// <summary>
        /// Override this and return true to accept parameters that are not TParameter.
        /// </summary>
        protected virtual bool TryConvertParameter(object parameter, CultureInfo culture, out TParameter paramVal)
        {
            paramVal = default(TParameter);
            return false;
        }

        /// <summary>
        /// A two-way subclass that does not override this gets default(TSource).
        /// </summary>
        protected virtual TSource OnConvertBack(TTarget target, TParameter parameter, CultureInfo culture)
        {
            return default(TSource);
        }
    }
}
