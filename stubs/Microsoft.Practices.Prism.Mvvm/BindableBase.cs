// Stand-in for Prism 5's BindableBase (Microsoft.Practices.Prism.Mvvm): SetProperty stores a changed value
// and raises PropertyChanged for it.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Microsoft.Practices.Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            OnPropertyChanged(PropertySupport.ExtractPropertyName(propertyExpression));
        }
    }
}
