/*
 * Base class for elements placed on a screen. It raises property change notifications, tracks
 * selection and the last click point, and reports errors collected in a dictionary that derived
 * classes fill. Keyboard and mouse input route the control to whichever view model is its
 * DataContext. Delete asks a designer view model to remove it. A mouse press makes it the selected
 * control of the designer view model or, failing that, of the screens view model. LocationChanged
 * and SetCanvasLocation do nothing here; derived classes override them to sync canvas position
 * with stored data.
 */
using Microsoft.Practices.Prism.Mvvm;
using DraraLix.Scada.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;

namespace DraraLix.Scada.Controls
{
    public class ScadaControl : UserControl, INotifyPropertyChanged, IDataErrorInfo
    {
        protected Dictionary<string, string> _errors;

        public ScadaControl()
        {
            _errors = new Dictionary<string, string>();
        }

        private bool _isSelected;
        public event PropertyChangedEventHandler PropertyChanged;
        Point _clickPoint;
        public Point ClickPoint
        {
            get
            {
                return this._clickPoint;
            }
            set
            {
                this._clickPoint = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                this.SetProperty(ref _isSelected, value, "IsSelected");
            }
        }

        public bool IsValid
        {
            get
            {
                // Valid exactly when no errors have been recorded.
                return _errors.Count == 0;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Delete)
            {
                var viewModelBase = this.DataContext as IDesignerViewModel;

                if (viewModelBase != null)
                {
                    viewModelBase.DeleteScadaControlCommand.Execute(this);
                }

                // Delete is marked handled even when no designer view model is present.
                e.Handled = true;
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The position is taken relative to the control's visual parent.
                this.ClickPoint = e.GetPosition((UIElement)VisualTreeHelper.GetParent(this));
            }

            // Any exception from assigning the selection is ignored. The event is still marked
            // handled, so it does not bubble to parent elements.
            try
            {
                var designerViewModel = this.DataContext as IDesignerViewModel;
                if (designerViewModel != null)
                    designerViewModel.SelectedDesignControl = this;
                else
                {
                    var screensViewModel = this.DataContext as IScreensViewModel;
                    if (screensViewModel != null)
                        screensViewModel.SelectedScreenControl = this;
                }
            }
            catch { }

            e.Handled = true;
        }

        public virtual void LocationChanged()
        {
        }

        public virtual void SetCanvasLocation()
        {
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values leave storage untouched, raise no event and return false.
            if (object.Equals(storage, value))
                return false;

            storage = value;

            this.OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var eventHandler = this.PropertyChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            this.OnPropertyChanged(PropertySupport.ExtractPropertyName(propertyExpression));
        }

        public string this[string columnName]
        {
            // No per-property errors are reported: every column name yields null.
            get { return null; }
        }

        public string Error
        {
            get
            {
                if (_errors.Count > 0)
                {
                    // Messages are concatenated in dictionary enumeration order with no separator.
                    StringBuilder sb = new StringBuilder();
                    foreach (string key in _errors.Keys)
                    {
                        sb.Append(_errors[key]);
                    }
                    return sb.ToString();
                }
                // Returns null rather than an empty string when there are no errors.
                return null;
            }
        }
    }
}
