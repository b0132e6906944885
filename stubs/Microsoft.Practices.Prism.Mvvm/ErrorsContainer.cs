// Stand-in for Prism's ErrorsContainer<T> (Microsoft.Practices.Prism.ViewModel): keeps the validation errors
// per property name and calls back when a property's errors change.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Microsoft.Practices.Prism.ViewModel
{
    public class ErrorsContainer<T>
    {
        private readonly Dictionary<string, List<T>> _errors = new Dictionary<string, List<T>>();
        private readonly Action<string> _raiseErrorsChanged;

        public ErrorsContainer(Action<string> raiseErrorsChanged)
        {
            if (raiseErrorsChanged == null) throw new ArgumentNullException("raiseErrorsChanged");
            _raiseErrorsChanged = raiseErrorsChanged;
        }

        public bool HasErrors { get { return _errors.Count != 0; } }

        public IEnumerable<T> GetErrors(string propertyName)
        {
            List<T> errors;
            return _errors.TryGetValue(propertyName ?? string.Empty, out errors) ? errors : Enumerable.Empty<T>();
        }

        public void SetErrors<TProperty>(Expression<Func<TProperty>> propertyExpression, IEnumerable<T> propertyErrors)
        {
            SetErrors(PropertyName(propertyExpression), propertyErrors);
        }

        public void SetErrors(string propertyName, IEnumerable<T> propertyErrors)
        {
            var key = propertyName ?? string.Empty;
            var list = propertyErrors == null ? new List<T>() : propertyErrors.ToList();
            if (list.Count == 0)
            {
                if (!_errors.Remove(key)) return;
            }
            else
            {
                _errors[key] = list;
            }
            // A null name reaches the callback as null; Prism passes on the empty string it stores
            // the errors under.
            _raiseErrorsChanged(propertyName);
        }

        public void ClearErrors<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            SetErrors(PropertyName(propertyExpression), null);
        }

        private static string PropertyName<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            var member = propertyExpression.Body as MemberExpression;
            if (member == null) throw new ArgumentException("The expression is not a member access expression.", "propertyExpression");
            return member.Member.Name;
        }
    }
}
