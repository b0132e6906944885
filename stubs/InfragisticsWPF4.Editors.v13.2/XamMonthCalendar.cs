// Stand-in for Infragistics WPF 13.2's XamMonthCalendar (Infragistics.Windows.Editors): a plain control that
// keeps its selected date and raises SelectedDatesChanged when it changes; it draws nothing of its own.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.Editors.Events;

[assembly: XmlnsDefinition("http://infragistics.com/Editors", "Infragistics.Windows.Editors")]

namespace Infragistics.Windows.Editors
{
    public class XamMonthCalendar : Control
    {
        public static readonly DependencyProperty SelectedDateProperty =
            DependencyProperty.Register("SelectedDate", typeof(DateTime?), typeof(XamMonthCalendar),
                new PropertyMetadata(null, OnSelectedDateChanged));

        public event EventHandler<SelectedDatesChangedEventArgs> SelectedDatesChanged;

        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        private static void OnSelectedDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var calendar = (XamMonthCalendar)d;
            var handler = calendar.SelectedDatesChanged;
            if (handler != null) handler(calendar, new SelectedDatesChangedEventArgs());
        }
    }
}
