using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Base of the entities: change notification for bound views and per-column validation
    /// (<see cref="IDataErrorInfo"/>). Each entity's indexer checks one column and keeps the
    /// failing columns in <see cref="_errors"/>; columns without a rule give null.
    /// Serializable because <see cref="SeriesInstance"/> stores its values as a serialized
    /// collection; the errors and the event's handlers are not stored.
    /// </summary>
    [Serializable]
    public abstract class BaseDataClass : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Current validation errors by column name.
        /// </summary>
        [NonSerialized]
        protected Dictionary<string, string> _errors = new Dictionary<string, string>();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            _errors = new Dictionary<string, string>();
        }

        /// <summary>
        /// True while no checked column has an error.
        /// </summary>
        [NotMapped]
        public virtual bool IsValid
        {
            get { return _errors.Count == 0; }
        }

        /// <summary>
        /// The errors of the checked columns, one a line; null when there are none.
        /// </summary>
        [NotMapped]
        public virtual string Error
        {
            get { return _errors.Count == 0 ? null : string.Join(Environment.NewLine, _errors.Values); }
        }

        /// <summary>
        /// Validates the named column; null when it is valid or has no rule.
        /// </summary>
        public virtual string this[string columnName]
        {
            get { return null; }
        }

        /// <summary>
        /// Stores the value and raises <see cref="PropertyChanged"/> when it differs.
        /// </summary>
        /// <returns>True when the value changed.</returns>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> propertyExpression)
        {
            return SetProperty(ref storage, value, PropertyName(propertyExpression));
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(PropertyName(propertyExpression));
        }

        private static string PropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            return ((MemberExpression)propertyExpression.Body).Member.Name;
        }
    }
}
