/*
 * Fixes the boolean converter base to Thickness, adding no logic of its own.
 */
namespace TORRADOR.PresentationFramework.Converters {
    using System.Windows;

    public class BooleanToThicknessConverter : BooleanConverterBase<Thickness> {
    }
}
