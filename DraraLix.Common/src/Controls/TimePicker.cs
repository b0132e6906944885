using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DraraLix.Common.Controls
{
    /// <summary>
    /// Picks a time of day: hour, minute and second lists side by side. TimeChanged is raised whenever
    /// one of them changes, by the user or in code.
    /// </summary>
    public class TimePicker : UserControl
    {
        /// <summary>
        /// No coerce or validate callback: a value outside 0 to 23 is stored, and the hour list
        /// then shows no selection.
        /// </summary>
        public static readonly DependencyProperty SelectedHourProperty =
            DependencyProperty.Register("SelectedHour", typeof(int), typeof(TimePicker), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTimeChanged));

        public static readonly DependencyProperty SelectedMinuteProperty =
            DependencyProperty.Register("SelectedMinute", typeof(int), typeof(TimePicker), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTimeChanged));

        public static readonly DependencyProperty SelectedSecondProperty =
            DependencyProperty.Register("SelectedSecond", typeof(int), typeof(TimePicker), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTimeChanged));

        public event EventHandler TimeChanged;

        public TimePicker()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(CreateList(24, SelectedHourProperty));
            panel.Children.Add(CreateList(60, SelectedMinuteProperty));
            panel.Children.Add(CreateList(60, SelectedSecondProperty));
            Content = panel;
        }

        public int SelectedHour
        {
            get { return (int)GetValue(SelectedHourProperty); }
            set { SetValue(SelectedHourProperty, value); }
        }

        public int SelectedMinute
        {
            get { return (int)GetValue(SelectedMinuteProperty); }
            set { SetValue(SelectedMinuteProperty, value); }
        }

        public int SelectedSecond
        {
            get { return (int)GetValue(SelectedSecondProperty); }
            set { SetValue(SelectedSecondProperty, value); }
        }

        private ComboBox CreateList(int count, DependencyProperty property)
        {
            // Items are boxed ints 0 to count-1; SelectedItem matches them by value, so the
            // property must hold an int in that range.
            var list = new ComboBox { ItemsSource = Enumerable.Range(0, count).ToList(), Margin = new Thickness(0, 0, 2, 0) };
            // Bound to this control's own property by name, so it needs no DataContext and keeps
            // both sides in step.
            list.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty,
                new System.Windows.Data.Binding(property.Name) { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });
            return list;
        }

        /// <summary>
        /// Shared by all three properties: setting hour, minute and second in code raises
        /// TimeChanged three times.
        /// </summary>
        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (TimePicker)d;
            // Copied first, so a handler removed between check and call cannot lead to a null
            // call.
            var handler = picker.TimeChanged;
            if (handler != null) handler(picker, EventArgs.Empty);
        }
    }
}
