/*
 * Chooses between TrueValue and FalseValue doubles based on a bool.
 */
namespace TORRADOR.PresentationFramework.Converters
{
    public class BooleanToDoubleConverter : BooleanConverterBase<double>
    {
    }
}
