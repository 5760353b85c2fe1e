/*
 * Extracts the property name from a single-step lambda, so x => x.Name gives "Name"; x => x.A.B is
 * rejected because the parent of B is x.A, not the parameter.
 */
using ReactiveUI;
using System.Linq.Expressions;

namespace System.Linq.Expressions
{
    public static class ExpressionExtensions
    {
        public static string GetPropertyName<TOwner, TProperty>(this Expression<Func<TOwner, TProperty>> property)
        {
            var memberExpression = ReactiveUI.Reflection.Rewrite(property.Body);

            // Is memberExpression of the form [x].Member
            var parent = memberExpression.GetParent();
            if (parent.NodeType != ExpressionType.Parameter)
            {
                throw new ArgumentException("Property expression must be of the form 'x => x.SomeProperty'");
            }

            var returnKeySelectorParameter = memberExpression.GetMemberInfo().Name;

            // Indexer access gets "[]" appended to the member name.
            if (memberExpression is IndexExpression)
                returnKeySelectorParameter += "[]";

            return returnKeySelectorParameter;
        }
    }
}
