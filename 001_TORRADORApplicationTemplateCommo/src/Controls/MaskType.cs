/*
 * Three mask kinds, Any, Integer and Decimal, with fixed values 0 to 2.
 */
namespace TORRADOR.ApplicationTemplate.Common.Controls
{
    public enum MaskType
    {
        Any = 0,
        Integer = 1,
        Decimal = 2
    }
}
