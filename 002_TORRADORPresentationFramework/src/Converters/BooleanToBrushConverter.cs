/*
 * Chooses between TrueValue and FalseValue brushes based on a bool.
 */
using System.Windows.Media;

namespace TORRADOR.PresentationFramework.Converters
{
    public class BooleanToBrushConverter : BooleanConverterBase<Brush>
    {
    }
}
