/*
 * Turns a selector lambda such as x => x.Name into the PropertyInfo of the property it reads, and
 * rejects any other expression shape.
 */
namespace TORRADOR.PresentationFramework {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Reflection;

    static class ExpressionHelper {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification="This version of code analysis does not understand the Conditional attribute.")]
        public static PropertyInfo ExtractPropertyInfo<TObject, TPropType>(Expression<Func<TObject, TPropType>> propertySelector) {
            if (propertySelector.Body.NodeType == ExpressionType.MemberAccess) {
                MemberExpression memberExpr = (MemberExpression)propertySelector.Body;
                // A field access such as x => x.count passes the first check, so it is rejected
                // here.
                if (memberExpr.Member.MemberType != MemberTypes.Property) {
                    throw new ArgumentException("Invalid property selector!", "propertySelector");
                }
                return (PropertyInfo)memberExpr.Member;
            } else {
                // Any other body, such as a method call or the Convert node added when an int
                // property is selected as object, is not supported.
                throw new NotSupportedException();
            }
        }

    }
}
