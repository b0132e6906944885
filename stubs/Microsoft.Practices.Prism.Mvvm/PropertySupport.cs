// Stand-in for Prism 5's PropertySupport (Microsoft.Practices.Prism.Mvvm): the name of the property a lambda reads.
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Microsoft.Practices.Prism.Mvvm
{
    public static class PropertySupport
    {
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException(nameof(propertyExpression));
            var memberExpression = propertyExpression.Body as MemberExpression;
            // Accepts a static property; Prism throws.
            if (memberExpression == null || !(memberExpression.Member is PropertyInfo))
                throw new ArgumentException("The expression is not a property access.", nameof(propertyExpression));
            return memberExpression.Member.Name;
        }
    }
}
