/*
 * Chooses between TrueValue and FalseValue corner radii based on a bool.
 */
using System.Windows;

namespace TORRADOR.PresentationFramework.Converters
{
    public class BooleanToCornerRadiusConverter : BooleanConverterBase<CornerRadius>
    {
    }
}
