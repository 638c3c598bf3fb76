/*
 * Delegate type for a void method taking one untyped state object.
 */
namespace TORRADOR.ApplicationTemplate.Common.Utils
{
    public delegate void Callback(object state);
}
